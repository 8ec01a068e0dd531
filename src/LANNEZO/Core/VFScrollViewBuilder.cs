/*
 * Builds an NGUI scroll view. The constructor sets default margins, clipping and drag options, and
 * registers ScrollViewSetting to run on the created GameObject. That step adds and configures the
 * UIScrollView and, when UpdateOffset is set, a VFOffsetController. It also adds a
 * VFScrollViewController whose borders come from position, size and margins, and turns on soft
 * clipping on the panel. Each child builder gets a UIDragScrollView so that dragging on a child
 * moves the view.
 */
using System;

using UnityEngine;
using Object = UnityEngine.Object;

namespace LANNEZO.Core {
	public class VFScrollViewBuilder : AbstractVFGameObjectBuilder, IVFGameObjectBuilder, IVFPanelBuilder {
		public VFScrollViewBuilder(Action<GameObject> callback = null) : base(callback) {
			// Default margins are half the base size, using integer division: a base height of
			// 1136 gives 568 on top and bottom.
			var vertical = VFSettingManager.Config.BaseHeight / 2;
			var horizontal = VFSettingManager.Config.BaseWidth / 2;
			MarginTop = vertical;
			MarginBottom = vertical;
			MarginLeft = horizontal;
			MarginRight = horizontal;
			Offset = Vector2.zero;
			Softness = Vector2.zero;
			Movement = UIScrollView.Movement.Vertical;
			DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
			ContentPivot = UIWidget.Pivot.TopLeft;
			DisableDragIfFits = true;

			BuilderSetting += ScrollViewSetting;
		}
		/// <summary>
		/// 横幅、表示幅での当たり判定を指定
		/// </summary>
		public Int32 Width { get; set; }
		/// <summary>
		/// 縦幅、表示幅での当たり判定を指定
		/// </summary>
		public Int32 Height { get; set; }
		/// <summary>
		/// スクロール範囲、表示幅での上マージン範囲を指定
		/// </summary>
		public Int32 MarginTop { get; set; }
		/// <summary>
		/// スクロール範囲、表示幅での下マージン範囲を指定
		/// </summary>
		public Int32 MarginBottom { get; set; }
		/// <summary>
		/// スクロール範囲、表示幅での左マージン範囲を指定
		/// </summary>
		public Int32 MarginLeft { get; set; }
		/// <summary>
		/// スクロール範囲、表示幅での右マージン範囲を指定
		/// </summary>
		public Int32 MarginRight { get; set; }
		/// <summary>
		/// スクロール画像の塗りつぶし開始位置をOrigin位置から指定
		/// </summary>
		public Vector2 Offset { get; set; }
		/// <summary>
		/// スクロール画像のエッジの幅を指定
		/// </summary>
		public Vector2 Softness { get; set; }
		/// <summary>
		/// スクロール対象コンテンツの起点を指定
		/// </summary>
		public UIWidget.Pivot ContentPivot { get; set; }
		/// <summary>
		/// スクロール方向を指定
		/// </summary>
		public UIScrollView.Movement Movement { get; set; }
		/// <summary>
		/// ドラッグの慣性力を指定 ※ドラッグの挙動が変わります
		/// </summary>
		public UIScrollView.DragEffect DragEffect { get; set; }
		/// <summary>
		/// ドラッグが中のデータがスクロール範囲に収まった時点で制御を切るかを指定
		/// falseを指定した時、スクロールは無効化されますが、指でドラッグすると、定位置に戻ります
		/// </summary>
		public Boolean DisableDragIfFits { get; set; }
		/// <summary>
		/// コンテンツの現在位置を指定
		/// </summary>
		public Func<Vector2?> UpdateOffset { get; set; }

		protected override void AddChildren(GameObject gameObject) {
			foreach (AbstractVFGameObjectBuilder child in Children) {
				// Attached through each child's AddSetting step, so the component lands on the
				// child's own GameObject when it is created, and dragging that child scrolls this
				// view.
				child.AddSetting += childGameObject => childGameObject.AddComponent<UIDragScrollView>();
				child.Create(gameObject);
			}
		}

		private void ScrollViewSetting(GameObject gameObject) {
			var scrollView = gameObject.AddComponent<UIScrollView>();
			scrollView.movement = Movement;
			scrollView.dragEffect = DragEffect;
			scrollView.contentPivot = ContentPivot;
			scrollView.disableDragIfFits = DisableDragIfFits;

			if (UpdateOffset != null) {
				// Added only when UpdateOffset is set, and it is given the starting LocalPosition
				// as its reference.
				var offsetController = gameObject.AddComponent<VFOffsetController>();
				offsetController.InitPos = LocalPosition;
				offsetController.UpdateOffset = UpdateOffset;
			}

			var controller = gameObject.AddComponent<VFScrollViewController>();
			// Each border extends the half-size by the margin on that side. For example, Y 0,
			// Height 600 and MarginTop 568 give BorderTop 868, and MarginBottom 568 gives
			// BorderBottom -868. Height / 2 is integer division, so odd sizes lose half a unit.
			controller.BorderTop = LocalPosition.Y + (Height / 2) + MarginTop;
			controller.BorderBottom = LocalPosition.Y - (Height / 2) - MarginBottom;
			controller.BorderLeft = LocalPosition.X - (Width / 2) - MarginLeft;
			controller.BorderRight = LocalPosition.X + (Width / 2) + MarginRight;

			// There is no null check, so a UIPanel must already exist here. NGUI's UIScrollView
			// requires one, so adding the scroll view above supplies it.
			var panel = gameObject.GetComponent<UIPanel>();
			panel.depth = Depth;
			// Soft clipping fades content across the Softness width at the edges instead of
			// cutting it sharply.
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.clipSoftness = Softness;
			panel.clipOffset = Offset;
			// The clip rectangle is sized by Width and Height, and clipOffset above centres it on
			// Offset.
			panel.baseClipRegion = new Vector4(0f, 0f, Width, Height);
		}
	}
}
