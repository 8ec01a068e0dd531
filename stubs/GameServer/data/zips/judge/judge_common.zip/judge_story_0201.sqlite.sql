-- Judge story comments (judge story start's judge_story_comment_effect_script_file_name): a good comment on line 1, a large bad one on line 2.
CREATE TABLE `m_judge_comment` (`judge_comment_id` INTEGER, `comment` TEXT, `sheet_number` INTEGER, `line_number` INTEGER, `type` INTEGER, `position_x` INTEGER, `position_y` INTEGER, `profile` TEXT, `size` INTEGER, `display_time` INTEGER);
INSERT INTO `m_judge_comment` VALUES (1, 'それは怪しい！', 1, 1, 1, 0, 200, 'judge_comment_profile_01.png', 1, 8);
INSERT INTO `m_judge_comment` VALUES (2, '王道しかない！', 1, 2, 2, 0, 100, 'judge_comment_profile_02.png', 2, 60);
