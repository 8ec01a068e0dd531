/*
 * Converts room data for a story seek event into a StorySeekRoomDto. Background objects become
 * angles ordered by display position, and items and other objects are attached to the angle that
 * shares their position. An item with a forward group also gets a zoomed-in forward view built
 * from the forward objects. While building, every positive evidence id found on an item is
 * gathered in the static EvidenceIdList, which Create resets first and hands to
 * EvidenceBarBuildHelper last.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySeekEvent
{
    /// <summary>
    /// Explicit values start at 1, and the incoming object DTOs are filtered by comparing against
    /// them.
    /// </summary>
    public enum ObjectType
    {
        Background = 1,
        Item = 2,
        OtherObject = 3,
    }

    private static List<int> EvidenceIdList = new List<int>();

    public static StorySeekRoomDto Create(StorySeekEventRoomInfoDto roomInfoDto, List<StorySeekEventHomeObjectDto> homeDtoList, List<StorySeekEventForwardObjectDto> forwardDtoList = null)
    {
        EvidenceIdList = new List<int>();

        StorySeekRoomDto roomDto = new StorySeekRoomDto();
        roomDto.HomeDtoList = CreateAngleDtoList(homeDtoList, forwardDtoList, roomDto);
        // StartPosition is 1-based and StartIndex is 0-based, so a StartPosition of 1 selects the
        // first angle in display-position order.
        roomDto.StartIndex = roomInfoDto.StartPosition - 1;
        roomDto.IsLoop = roomInfoDto.IsLoop;

        // Runs after CreateAngleDtoList so that the list holds every evidence id found; the next
        // Create assigns a new list instead of clearing this one.
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
        return roomDto;
    }

    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList(List<StorySeekEventHomeObjectDto> homeDtoList, List<StorySeekEventForwardObjectDto> forwardDtoList, StorySeekRoomDto roomDto)
    {
        IList<StorySeekHomeAngleDto> resultList = new List<StorySeekHomeAngleDto>();
        // homeDtoList must not be null, while forwardDtoList may be.
        List<StorySeekEventHomeObjectDto> backgroundList = homeDtoList.FindAll(elem => elem.ObjectType == ObjectType.Background);
        // Sorts in ascending order, e.g. backgrounds at positions 3, 1, 2 become angles in the
        // order 1, 2, 3.
        backgroundList.Sort((a, b) => a.DisplayPosition - b.DisplayPosition);

        foreach (StorySeekEventHomeObjectDto homeDto in backgroundList)
        {
            StorySeekHomeAngleDto angleDto = new StorySeekHomeAngleDto();
            angleDto.Name = homeDto.ObjectName;
            angleDto.Depth = homeDto.Depth;
            angleDto.Rotation = homeDto.Rotation;
            angleDto.Texture = new DlTexture(homeDto.TextureName);

            // Items are matched by DisplayPosition only, so two backgrounds sharing a position
            // would both receive the same items.
            List<StorySeekEventHomeObjectDto> itemList = homeDtoList.FindAll(elem => elem.DisplayPosition == homeDto.DisplayPosition && elem.ObjectType == ObjectType.Item);
            itemList.ForEach(itemDto =>
            {
                angleDto.ChildrenItems.Add(CreateHomeItemDto(itemDto, forwardDtoList));
            });

            List<StorySeekEventHomeObjectDto> otherObjectList = homeDtoList.FindAll(elem => elem.DisplayPosition == homeDto.DisplayPosition && elem.ObjectType == ObjectType.OtherObject);
            otherObjectList.ForEach(otherObjectDto =>
            {
                angleDto.ChildrenOthers.Add(CreateOtherGameObjectBuilder(otherObjectDto));
            });

            resultList.Add(angleDto);
        }

        return resultList;
    }

    private static StorySeekItemDto CreateHomeItemDto(StorySeekEventHomeObjectDto eventItemDto, List<StorySeekEventForwardObjectDto> forwardDtoList)
    {
        StorySeekItemDto itemDto = CreateItemDto(eventItemDto);

        // A forward view is built only for a positive group id and only when forward data was
        // passed; otherwise the item has none.
        if (0 < eventItemDto.ForwardGroupId && forwardDtoList != null)
        {
            List<StorySeekEventForwardObjectDto> forwardList = forwardDtoList.FindAll(elem => elem.ForwardGroupId == eventItemDto.ForwardGroupId);
            // Only the first background found in the group is used.
            StorySeekEventForwardObjectDto backgroundDto = forwardList.Find(elem => elem.ObjectType == ObjectType.Background);

            if (backgroundDto == null)
            {
                Debug.LogError("拡大画面の背景オブジェクトが定義されていません");
                // Without a background the item is returned without a forward view, and the
                // group's other objects are ignored.
                return itemDto;
            }
            StorySeekForwardAngleDto angleDto = new StorySeekForwardAngleDto();
            angleDto.Name = backgroundDto.ObjectName;
            angleDto.Depth = backgroundDto.Depth;
            angleDto.Position = new VFPosition(backgroundDto.PositionX, backgroundDto.PositionY);
            angleDto.Rotation = backgroundDto.Rotation;
            angleDto.Texture = new DlTexture(backgroundDto.TextureName);

            List<StorySeekEventForwardObjectDto> forwardItemList = forwardList.FindAll(elem => elem.ObjectType == ObjectType.Item);
            // Forward items go through CreateItemDto directly, so they can carry evidence ids and
            // messages but never a further forward view.
            forwardItemList.ForEach(forwardItemDto => angleDto.ChildrenItems.Add(CreateItemDto(forwardItemDto)));

            List<StorySeekEventForwardObjectDto> forwardOtherObjectList = forwardList.FindAll(elem => elem.ObjectType == ObjectType.OtherObject);
            forwardOtherObjectList.ForEach(otherObjectDto => angleDto.ChildrenOthers.Add(CreateOtherGameObjectBuilder(otherObjectDto)));

            itemDto.NextBackgroundDto = angleDto;
        }

        return itemDto;
    }

    private static StorySeekItemDto CreateItemDto(IStorySeekEventObjectDto eventItemDto)
    {
        StorySeekItemDto itemDto = new StorySeekItemDto();
        itemDto.Texture = new DlTexture(eventItemDto.TextureName);
        itemDto.Name = eventItemDto.ObjectName;
        itemDto.Depth = eventItemDto.Depth;
        itemDto.Position = new VFPosition(eventItemDto.PositionX, eventItemDto.PositionY);
        itemDto.Rotation = eventItemDto.Rotation;

        // Only positive ids are recorded, and an id that appears on several items is added once
        // per item.
        if (eventItemDto.EvidenceId > 0)
        {
            itemDto.EvidenceId = eventItemDto.EvidenceId;
            EvidenceIdList.Add(itemDto.EvidenceId);
        }

        itemDto.IsTakeOut = eventItemDto.IsTakeOut;

        IList<ISearchEffect> effectList = new List<ISearchEffect>();
        var commentEffect = new CommentSearchEffect();

        if (eventItemDto.MessageDtoList == null || eventItemDto.MessageDtoList.Count == 0)
        {
            // An item without messages is returned before SearchEffectList is assigned.
            return itemDto;
        }

        foreach (StorySeekEventMessageDto messageDto in eventItemDto.MessageDtoList)
        {
            IVFMessage message = new VFMessage(messageDto.Body);
            IVFMessage name = null;
            string lwfFileName = null;
            bool hasLwfFile = false;

            if (!string.IsNullOrEmpty(messageDto.CharaName))
            {
                // This fixed speaker name is mapped to the shared StorySeekMessage.Heroine
                // message, and any other name is wrapped as given.
                if (messageDto.CharaName == "ヒロイン")
                {
                    name = StorySeekMessage.Heroine;
                }
                else
                {
                    name = new VFMessage(messageDto.CharaName);
                }

                // The animation file name is read only when a speaker name is present; without one
                // it is dropped.
                if (!string.IsNullOrEmpty(messageDto.LwfFileName))
                {
                    lwfFileName = messageDto.LwfFileName;
                    hasLwfFile = true;
                }
            }

            // All messages of one item go into a single CommentSearchEffect, in list order.
            commentEffect.CommentList.Add(new CommentDto(message, name, lwfFileName, hasLwfFile));
        }

        if (commentEffect.CommentList.Count != 0)
        {
            effectList.Add(commentEffect);
            itemDto.SearchEffectList = effectList;
        }

        return itemDto;
    }

    private static IVFGameObjectBuilder CreateOtherGameObjectBuilder(IStorySeekEventObjectDto eventObjectDto)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Texture = new DlTexture(eventObjectDto.TextureName);
        builder.Name = eventObjectDto.ObjectName;
        builder.Depth = eventObjectDto.Depth;
        builder.Position = new VFPosition(eventObjectDto.PositionX, eventObjectDto.PositionY);
        // Rotation is applied about the Z axis, and no box collider is added.
        builder.LocalEulerAngles = new Vector3(0, 0, eventObjectDto.Rotation);
        builder.HasBoxCollider = false;
        return builder;
    }
}
