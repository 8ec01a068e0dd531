using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// An image: a UITexture when Texture is set, else a UISprite (with no sprite, a blank widget
	/// of the given size, as masks use). It gets a box collider of its size unless HasBoxCollider
	/// is false. With OnFlick, OnDrag or OnPinch set, it takes the touches NGUI delivers to it.
	/// </summary>
	public class VFGameObjectBuilder : AbstractVFGameObjectBuilder
	{
		/// <summary>A new builder, to chain setters on.</summary>
		public static VFGameObjectBuilder New
		{
			get { return new VFGameObjectBuilder(); }
		}

		/// <summary>
		/// The component is not used; callers pass null where the callback would be ambiguous.
		/// </summary>
		public VFGameObjectBuilder(IVFComponent component, Action<GameObject> addSetting = null) : this(addSetting)
		{
		}

		public VFGameObjectBuilder(Action<GameObject> addSetting = null) : base(addSetting)
		{
			SpriteType = UIBasicSprite.Type.Simple;
			HasBoxCollider = true;
			Alpha = 1f;
			FlickType = VFFlickType.FourWay;
			BuilderSetting += ImageSetting;
		}

		public int Width { get; set; }
		public int Height { get; set; }
		public IVFSprite Sprite { get; set; }
		public UIBasicSprite.Type SpriteType { get; set; }
		public IVFTexture Texture { get; set; }
		public Color? ChangeColor { get; set; }
		public float Alpha { get; set; }
		public bool HasBoxCollider { get; set; }

		public IVFFlickType FlickType { get; set; }
		public float FlickThreshold { get; set; }
		public Action<VFFlickDirection> OnFlick { get; set; }
		public Action<float> OnPinch { get; set; }
		public Action<IList<VFPosition>> OnDrag { get; set; }

		public Func<bool> IsVisible { get; set; }
		public Func<float?> UpdateAlpha { get; set; }
		public Func<IVFSprite> UpdateSprite { get; set; }
		public Func<IVFTexture> UpdateTexture { get; set; }

		protected override Vector2 Size
		{
			get { return new Vector2(Width, Height); }
		}

		private void ImageSetting(GameObject gameObject)
		{
			UIWidget widget;
			if (Texture != null || (UpdateTexture != null && Sprite == null)) {
				var uiTexture = gameObject.AddComponent<UITexture>();
				SetTexture(uiTexture, Texture);
				widget = uiTexture;
			} else {
				var uiSprite = gameObject.AddComponent<UISprite>();
				uiSprite.type = SpriteType;
				SetSprite(uiSprite, Sprite);
				widget = uiSprite;
			}
			widget.depth = Depth;
			if (Width <= 0 || Height <= 0) {
				widget.MakePixelPerfect();
			}
			if (Width > 0) {
				widget.width = Width;
			}
			if (Height > 0) {
				widget.height = Height;
			}
			Width = widget.width;
			Height = widget.height;
			if (ChangeColor.HasValue) {
				widget.color = ChangeColor.Value;
			}
			widget.alpha = Alpha;

			if (HasBoxCollider) {
				VFBuildHelper.AddBoxCollider(gameObject, Width, Height);
			}
			if (UpdateAlpha != null) {
				gameObject.AddComponent<VFAlphaController>().UpdateAlpha = UpdateAlpha;
			}
			if (OnFlick != null || OnDrag != null || OnPinch != null) {
				TouchSetting(gameObject);
			}
		}

		/// <summary>
		/// Keeps each touch's positions so far, by touch id. A drag hands them to OnDrag and, with
		/// two touches down, the change in their distance to OnPinch. A release hands null to
		/// OnDrag and, for a move longer than FlickThreshold, its direction to OnFlick.
		/// </summary>
		private void TouchSetting(GameObject gameObject)
		{
			var touches = new Dictionary<int, List<VFPosition>>();
			var listener = UIEventListener.Get(gameObject);
			listener.onPress += (go, isPressed) => {
				var id = UICamera.currentTouchID;
				if (isPressed) {
					touches[id] = new List<VFPosition> { new VFPosition(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y) };
					return;
				}
				List<VFPosition> positions;
				if (!touches.TryGetValue(id, out positions)) {
					return;
				}
				touches.Remove(id);
				if (OnDrag != null) {
					OnDrag(null);
				}
				var start = positions[0].Position;
				var end = positions[positions.Count - 1].Position;
				if (OnFlick != null && (end - start).magnitude > FlickThreshold) {
					OnFlick(FlickType.GetDirection(start, end, FlickThreshold));
				}
			};
			listener.onDrag += (go, delta) => {
				List<VFPosition> positions;
				if (!touches.TryGetValue(UICamera.currentTouchID, out positions)) {
					return;
				}
				var distance = TouchDistance(touches);
				positions.Add(new VFPosition(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y));
				if (OnDrag != null) {
					OnDrag(positions);
				}
				if (OnPinch != null && touches.Count == 2) {
					OnPinch(TouchDistance(touches) - distance);
				}
			};
		}

		private static float TouchDistance(Dictionary<int, List<VFPosition>> touches)
		{
			var last = touches.Values.Select(positions => positions[positions.Count - 1].Position).ToList();
			return last.Count == 2 ? (last[1] - last[0]).magnitude : 0f;
		}

		private static void SetSprite(UISprite uiSprite, IVFSprite sprite)
		{
			if (sprite == null) {
				return;
			}
			uiSprite.atlas = sprite.Atlas == null ? null : sprite.Atlas.GetUIAtlas();
			uiSprite.spriteName = sprite.SpriteName;
		}

		private static void SetTexture(UITexture uiTexture, IVFTexture texture)
		{
			if (texture == null) {
				return;
			}
			uiTexture.mainTexture = texture.GetTexture();
		}

		protected override Action UpdateAction(GameObject gameObject)
		{
			Action update = null;
			if (UpdateSprite != null) {
				update += () => {
					var sprite = UpdateSprite();
					var uiSprite = gameObject.GetComponent<UISprite>();
					if (sprite != null && uiSprite != null && (uiSprite.spriteName != sprite.SpriteName)) {
						SetSprite(uiSprite, sprite);
					}
				};
			}
			if (UpdateTexture != null) {
				var current = Texture;
				update += () => {
					var texture = UpdateTexture();
					var uiTexture = gameObject.GetComponent<UITexture>();
					// Loaded again only when another file is given.
					if (texture != null && uiTexture != null && (current == null || texture.PathWithExtention != current.PathWithExtention)) {
						current = texture;
						SetTexture(uiTexture, texture);
					}
				};
			}
			if (IsVisible != null) {
				update += () => {
					var isVisible = IsVisible();
					var widget = gameObject.GetComponent<UIWidget>();
					if (widget != null) {
						widget.enabled = isVisible;
					}
					var collider = gameObject.GetComponent<BoxCollider>();
					if (collider != null) {
						collider.enabled = isVisible;
					}
				};
			}
			return update;
		}
	}
}
