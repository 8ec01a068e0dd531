/*
 * Builds the badge overlays for the event my page buttons: a ranking attention mark, a stamina
 * count badge and a fever badge. Each public method returns a new builder, which the caller adds
 * as a child, and each badge takes its name and depth from EventMyPageScene.ControlDepth. The
 * stamina label reads the session's current stamina and the event stamina cap at the moment its
 * builder is made.
 */
using System;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public class EventMyPageBadgeBuildHelper
{
	public static IVFGameObjectBuilder CreateRankingBadge()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.RankingBadge,
			Sprite = EventMypageAtlas.Attention,
			LocalPosition = new VFPosition(68f, 16f, 0f)
		};
	}

	public static IVFGameObjectBuilder CreateStaminaBadge()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.StaminaBadge,
			Sprite = EventMypageAtlas.Badge,
			ChangeColor = Color.black,
			LocalPosition = new VFPosition(44f, 34f, 0f),
			Children = { CreateStaminaBadgeLabelBuilder() }
		};
	}

	public static IVFGameObjectBuilder CreateFeverBadge()
	{
		// The fever badge itself has no sprite; it only holds the two fever icons, and neither
		// icon sets a position, so both sit at the badge's origin.
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeBase,
			Position = new VFPosition(140.5f, -89f, 0f),
			Children = 
			{
				CreateFeverIconBadgeOn(),
				CreateFeverIconBadgeOff()
			}
		};
	}

	private static IVFGameObjectBuilder CreateFeverIconBadgeOn()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeIcon01,
			Sprite = EventMypageAtlas.FeverIcon1,
			HasBoxCollider = false
		};
	}

	private static IVFGameObjectBuilder CreateFeverIconBadgeOff()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeIcon02,
			Sprite = EventMypageAtlas.FeverIcon2,
			HasBoxCollider = false,
			AddSetting = delegate(GameObject gameObject)
			{
				TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
				tweenAlpha.duration = 0.8f;
				tweenAlpha.from = 1f;
				tweenAlpha.to = 0f;
				tweenAlpha.style = UITweener.Style.PingPong;
			}
		};
	}

	private static IVFGameObjectBuilder CreateStaminaBadgeLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder
		{
			NameAndDepth = EventMyPageScene.ControlDepth.StaminaBadgeLabel,
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};
		string message;
		// At or above the event cap the label shows MAX in a smaller font. For example, with a cap
		// of 10, a stamina of 10 or 12 shows MAX at size 15, and a stamina of 7 shows 7 at size
		// 17.
		if (SessionManager.UserStatus.Stamina >= SessionManager.EventAppealTime.EventMaxStamina)
		{
			message = "MAX";
			vFLabelBuilder.FontSize = 15;
		}
		else
		{
			message = SessionManager.UserStatus.Stamina.ToString();
			vFLabelBuilder.FontSize = 17;
		}
		vFLabelBuilder.Message = new VFMessage(message);
		vFLabelBuilder.FontColor = Color.white;
		return vFLabelBuilder;
	}
}
