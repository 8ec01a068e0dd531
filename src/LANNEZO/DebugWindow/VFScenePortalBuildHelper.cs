/*
 * Builds the scene-portal page of the debug window, with one button for each non-null portal
 * stacked down the scroll view. Each button carries a centered name label and a full-width
 * background strip. Clicking it runs the portal's Prepare action, then reads its Scene and moves
 * to that scene if one is returned.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// シーンポータルビルドヘルパー
    /// </summary>
    public class VFScenePortalBuildHelper : IVFDebugDisplayBuildHelper
    {
        /// <summary>
        /// Depth情報
        /// </summary>
        private enum Depth
        {
            VFScenePortalBackground,
            VFScenePortalButton,
            VFScenePortalLabel,
        }

        private const int ButtonMargin = 40;
        private const int ButtonHeight = 50;
        private const int ButtonWidth = 200;

        private const string _Name = "シーンポータル";

        /// <summary>
        /// Not checked for null here; Create iterates it, so it must hold a list by the time Create
        /// runs.
        /// </summary>
        private IList<IVFScenePortal> PortalList;

        /// <summary>
        /// 付加情報をセットする
        /// </summary>
        public VFScenePortalBuildHelper(IList<IVFScenePortal> portalList)
        {
            PortalList = portalList;
        }

        /// <summary>
        /// 名前を取得
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// ビルダーリストを作成します。
        /// </summary>
        /// <returns>ビルダーリスト</returns>
        public IList<IVFGameObjectBuilder> Create()
        {
            // The first button's center is half the view height less ButtonHeight / 2 = 25 and
            // ButtonMargin / 2 = 20, which places it 45 below ScrollViewHeight / 2.
            float positionY = VFDebugWindowBuilder.ScrollViewHeight / 2f;
            positionY -= ButtonHeight / 2;
            positionY -= ButtonMargin / 2;

            var builderList = new List<IVFGameObjectBuilder>();
            foreach (var portal in PortalList)
            {
                // Null portals are skipped without taking a slot, so the remaining buttons stay
                // evenly spaced.
                if (portal == null)
                {
                    continue;
                }
                builderList.Add(
                    CreateButtonBuilder(portal, new VFPosition(0.0f, positionY, 0.0f))
                    );
                // Each button sits 90 below the previous one, matching the 90-high background
                // strip, so the strips tile without gaps.
                positionY -= (ButtonHeight + ButtonMargin);
            }

            return builderList;
        }

        /// <summary>
        /// ボタンビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateButtonBuilder(IVFScenePortal portal, VFPosition position)
        {
            var builder = new VFButtonBuilder(null)
            {
                NameAndDepth = Depth.VFScenePortalButton,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = ButtonWidth,
                Height = ButtonHeight
            };

            builder.Children.Add(CreateButtonLabelBuilder(portal.Name));
            // The background child is ScrollViewWidth wide and ButtonHeight + ButtonMargin high,
            // so it fills the whole row behind the narrower button.
            builder.Children.Add(CreateBackgroundBuilder());
            builder.Normal = Color.white;
            builder.Hover = Color.white;
            builder.Pressed = Color.white;
            builder.LocalPosition = position;
            builder.OnClick += () =>
            {
                // Prepare runs before Scene is read, so the scene factory sees whatever Prepare
                // set up; a null scene ends the click without moving.
                if (portal.Prepare != null)
                {
                    portal.Prepare();
                }
                // 移動処理実行
                var scene = portal.Scene;
                if (scene == null)
                {
                    return;
                }
                scene.Move();
            };

            return builder;
        }

        /// <summary>
        /// ボタンラベルビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateButtonLabelBuilder(string label)
        {
            var builder = new VFLabelBuilder(null);
            builder.NameAndDepth = Depth.VFScenePortalLabel;
            builder.Width = ButtonWidth;
            builder.Height = ButtonHeight;
            builder.Effect = UILabel.Effect.None;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = Color.black;
            builder.Message = new VFMessage(label);
            builder.FontSize = 17;

            return builder;
        }

        /// <summary>
        /// 背景ビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateBackgroundBuilder()
        {
            var builder = new VFGameObjectBuilder(null)
            {
                NameAndDepth = Depth.VFScenePortalBackground,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = VFDebugWindowBuilder.ScrollViewWidth,
                Height = ButtonHeight + ButtonMargin,
                AddSetting = (gameObject) =>
                {
                    // UIDragScrollView lets a drag that starts on the strip scroll the view, and
                    // the sprite is tinted with the window background color.
                    gameObject.AddComponent<UIDragScrollView>();
                    var sprite = gameObject.GetComponent<UISprite>();
                    sprite.color = VFDebugWindowBuilder.BgColor;
                }
            };

            return builder;
        }
    }
}
