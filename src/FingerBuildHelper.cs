/*
 * Builds the tutorial pointer as a parent object placed at dto.LocalPosition. The parent has an
 * optional attention ring child and a finger child rotated about Z by GetAngle. The ring is added
 * before the finger, so it comes first in Children.
 */
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// チュートリアルで指し示す指。指先が dto.LocalPosition に来るよう向きを変え、
/// IsHideAttention でなければ指先に注目の輪を出す。
/// </summary>
public static class FingerBuildHelper
{
	private static readonly IVFTexture Finger = new VFTexture("object_tutorial_finger.png", ResourceDirectory.TutorialTexture);
	private static readonly IVFTexture Attention = new VFTexture("object_tutorial_attention.png", ResourceDirectory.TutorialTexture);

	private enum Depth
	{
		Attention,
		Finger,
	}

	public static IVFGameObjectBuilder CreateBuilder(FingerDto dto)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = dto.NameAndDepth;
		builder.LocalPosition = dto.LocalPosition;
		if (!dto.IsHideAttention)
		{
			builder.Children.Add(new VFGameObjectBuilder
			{
				NameAndDepth = Depth.Attention,
				Texture = Attention,
			});
		}
		builder.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Finger,
			Texture = Finger,
			LocalEulerAngles = new Vector3(0f, 0f, GetAngle(dto.Direction)),
		});
		return builder;
	}

	/// <summary>
	/// 指の画像は左上を指す。向きに合わせて回す角度。
	/// </summary>
	private static float GetAngle(FingerDirection direction)
	{
		// Angles are in degrees about Z and turn counterclockwise from the upper-left pointing
		// image. For Right, 135° − 135° = 0°; for Bottom, 135° + 135° = 270°. TopLeft and any
		// unlisted value keep 0.
		switch (direction)
		{
			case FingerDirection.Right:
				return -135f;
			case FingerDirection.Bottom:
				return 135f;
			case FingerDirection.BottomLeft:
				return 90f;
			case FingerDirection.BottomRight:
				return 180f;
			default:
				return 0f;
		}
	}
}
