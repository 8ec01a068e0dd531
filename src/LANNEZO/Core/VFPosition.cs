/*
 * Holds a 3D position that is either given directly as X, Y and Z or derived from a named anchor
 * (corners, edges or center) plus a sprite's width and height. The anchor constructor stores the
 * anchor first and then the sprite data, whose setter triggers the calculation.
 * CalcPosition(height, width) can also be called later to set or redo the calculation. The result
 * places the sprite so its whole extent lies inside the bounds in VFSettingManager.Config.Scale,
 * and Position packs X, Y and Z into a Vector3.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// 座標情報
    /// </summary>
    public class VFPosition
    {
        /// <summary>
        /// Positionクラスの生成（座標系を直接指定）
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="z">Z座標</param>
        public VFPosition(float x, float y, float z = 0)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Positionクラスの生成（座標系を名前で指定）
        /// </summary>
        /// <param name="pointType">座標種別</param>
        /// <param name="uiSpriteData">スプライトデータ</param>
        /// <param name="z">Z座標</param>
        public VFPosition(VFPositionType pointType, UISpriteData uiSpriteData = null, float z = 0)
        {
            // PointType must be assigned before SpriteData, because the SpriteData setter runs the
            // calculation and CalcPosition() does nothing while PointType is null.
            this.PointType = pointType;
            this.SpriteData = uiSpriteData;
            this.Z = z;
        }

        /// <summary>
        /// Vector3の取得
        /// </summary>
        /// <value>
        /// 座標データ
        /// </value>
        public Vector3 Position
        {
            get
            {
                return new Vector3(this.X, this.Y, this.Z);
            }
        }

        /// <summary>
        /// 画像のX座標
        /// </summary>
        /// <value>X座標</value>
        public float X
        {
            get { return this._X ?? 0; }
            set { this._X = value; }
        }
        /// <summary>
        /// The backing field is nullable so that "never set" can be told apart from 0; reads still
        /// return 0 when unset, and the SpriteData setter uses the null state to decide whether to
        /// calculate.
        /// </summary>
        private float? _X { get; set; }

        /// <summary>
        /// 画像のY座標
        /// </summary>
        /// <value>Y座標</value>
        public float Y
        {
            get { return this._Y ?? 0; }
            set { this._Y = value; }
        }
        private float? _Y { get; set; }

        /// <summary>
        /// 画像のZ座標
        /// </summary>
        /// <value>Z座標</value>
        public float Z
        {
            get{return this._Z ?? 0;}
            set { this._Z = value; }
        }

        private float? _Z { get; set; }

        /// <summary>
        /// 座標を計算をする。
        /// </summary>
        public void CalcPosition(float height, float width)
        {
            // Width and Height are stored before the calculation because CalcPositionX and
            // CalcPositionY read them through .Value; they stay stored even when no anchor type is
            // set.
            Width = width;
            Height = height;
            
            CalcPosition();
        }

        /// <summary>
        /// スプライトの幅
        /// </summary>
        private float? Width { get; set; }

        /// <summary>
        /// スプライトの高さ
        /// </summary>
        private float? Height { get; set; }

        /// <summary>
        /// スプライトの設定
        /// </summary>
        /// <value>スプライト</value>
        private UISpriteData SpriteData
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                // When both X and Y already hold values, the sprite data is ignored; with the
                // anchor constructor they are still unset here, so the calculation runs.
                if (_X != null && _Y != null)
                {
                    return;
                }
                // Height is passed before width, matching the parameter order of CalcPosition.
                this.CalcPosition(value.height, value.width);
            }
        }

        /// <summary>
        /// PositionTypeを取得
        /// </summary>
        /// <value>The position type.</value>
        private VFPositionType? PointType { get; set; }

        /// <summary>
        /// 座標を計算する
        /// </summary>
        private void CalcPosition()
        {
            if (this.PointType == null)
            {
                return;
            }
            CalcPositionX();
            CalcPositionY();

        }

        /// <summary>
        /// X座標を計算
        /// </summary>
        private void CalcPositionX()
        {
            switch (this.PointType)
            {
                case VFPositionType.TopLeft:
                case VFPositionType.Left:
                case VFPositionType.BottomLeft:
                    //消えないように計算
                    this.X = VFSettingManager.Config.Scale.Left + this.Width.Value / 2;
                    break;

                case VFPositionType.TopRight:
                case VFPositionType.Right:
                case VFPositionType.BottomRight:
                    //消えないように計算
                    this.X = VFSettingManager.Config.Scale.Right - this.Width.Value / 2;
                    break;

                case VFPositionType.Top:
                case VFPositionType.Center:
                case VFPositionType.Bottom:
                    // Horizontally centred anchors put X at 0; any anchor not listed in this
                    // switch leaves X unchanged.
                    this.X = 0;
                    break;
            }
        }

        /// <summary>
        /// 縦位置座標を計算
        /// </summary>
        private void CalcPositionY()
        {
            switch (this.PointType)
            {
                case VFPositionType.TopLeft:
                case VFPositionType.Top:
                case VFPositionType.TopRight:
                    //消えないように計算
                    this.Y = VFSettingManager.Config.Scale.Top - this.Height.Value / 2;
                    break;

                case VFPositionType.BottomLeft:
                case VFPositionType.Bottom:
                case VFPositionType.BottomRight:
                    //消えないように計算
                    this.Y = VFSettingManager.Config.Scale.Bottom + this.Height.Value / 2;
                    break;

                case VFPositionType.Left:
                case VFPositionType.Center:
                case VFPositionType.Right:
                    this.Y = 0;
                    break;
            }
        }
    }
}
