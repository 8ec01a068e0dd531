/*
 * Shows a room as a horizontal strip of angle views, each one screen wide, and moves between them
 * with left and right flicks. On start it builds the current angle at the centre and its left and
 * right neighbours as children of the session's view parent. A flick on the resting centre view is
 * stored in FlickDirection and consumed on the next Update. That Update shifts CurrentIndex and
 * builds the new neighbour on the side being revealed. Each view's builder closures compare their
 * captured index with CurrentIndex to slide one screen width, swap atlases and destroy themselves
 * once two widths off-centre.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


public class StorySeekController : MonoBehaviour /*点をスワイプして移動するコントローラー*/
{
    /// <summary>
    /// 前方向の背景とこの中に含まれるアイテムたち。左（-1）→中央（0）→右（1）。
    /// </summary>
    private enum ViewCreatePositionIndex
    {
        /// <summary>
        /// These values serve both as index offsets from CurrentIndex and as multiples of the
        /// screen width for a view's starting X. For example, Left gives offset -1 and X =
        /// -DisplayWidth.
        /// </summary>
        Left = -1,
        Center = 0,
        Right = 1,
    }
    /// <summary>
    /// 現在のルーム情報
    /// </summary>
    private StorySeekRoomDto RoomDto {
        // The room is read from the session on every access, so each method sees whatever room the
        // session holds at that moment, or null when none is set.
        get { return SessionManager.StorySeek.CurrentRoomDto; }
    }
    /// <summary>
    /// キーの最小値。
    /// </summary>
    private const int MinIndex = 0;
    /// <summary>
    /// ルームの情報が入った辞書リスト。
    /// </summary>
    private IList<StorySeekHomeAngleDto> HomeDtoList;
    /// <summary>
    /// 多角形が回転するかどうか。
    /// </summary>
    private bool IsLoop;
    /// <summary>
    /// 多角形の頂点の数。
    /// </summary>
    private int IndexLength;
    /// <summary>
    /// maxindex
    /// </summary>
    private int MaxIndex;
    /// <summary>
    /// 実際のCurrent Index。
    /// </summary>
    private int _CurrentIndex;
    /// <summary>
    /// Both the getter and the setter wrap through LoopIndex, so the stored value stays in
    /// 0..IndexLength-1 even when IsLoop is false. With 4 angles, setting -1 stores 3.
    /// </summary>
    private int CurrentIndex {
        get { return LoopIndex(_CurrentIndex); }
        set { _CurrentIndex = LoopIndex(value); }
    }
    /// <summary>
    /// フリックの検知。
    /// </summary>
    private VFFlickDirection? FlickDirection;
    /// <summary>
    /// Both Unity entry points pass any exception to the shared error handler instead of letting it
    /// escape the frame.
    /// </summary>
    private void Start()
    {
        try {
            OnStart();
        } catch (Exception e) {
            VFSettingManager.Delegate.HandleError(e);
        }
    }
    private void Update()
    {
        try {
            OnUpdate();
        } catch (Exception e) {
            VFSettingManager.Delegate.HandleError(e);
        }
    }
    private void OnStart()
    {
        // Without a room nothing is built, and OnUpdate returns early for the same reason.
        if (RoomDto == null) {
            return;
        }
        
        HomeDtoList = RoomDto.HomeDtoList;
        // IndexLength, MaxIndex and IsLoop are set only when the list has entries; otherwise they
        // keep their defaults of zero and false.
        if (HomeDtoList != null && HomeDtoList.Count != 0) {
            IndexLength = HomeDtoList.Count;
            // Looping is forced off below three angles. With two angles, the left and right
            // neighbours of either angle would both wrap to the same entry.
            if (IndexLength < 3) {
                IsLoop = false;
            } else {
                IsLoop = RoomDto.IsLoop;
            }
            MaxIndex = IndexLength - 1;
        }
        
        // The start index must be set before any view is built, because CreateView resolves each
        // position relative to CurrentIndex. The centre view is built first.
        CurrentIndex = RoomDto.StartIndex;
        CreateView(ViewCreatePositionIndex.Center);
        CreateView(ViewCreatePositionIndex.Left);
        CreateView(ViewCreatePositionIndex.Right);
        
        FlickDirection = null;
    }
    private void OnUpdate()
    {
        if (RoomDto == null) {
            return;
        }
        
        // A left flick advances to the next angle and builds its new right neighbour; a right
        // flick steps back and builds the new left one. Views already on screen slide by
        // themselves through their UpdatePosition closures. The pending direction is cleared so
        // that each flick moves the strip only once.
        if (FlickDirection != null) {
            switch (FlickDirection) {
            case VFFlickDirection.Left:
                CurrentIndex++;
                CreateView(ViewCreatePositionIndex.Right);
                break;
            case VFFlickDirection.Right:
                CurrentIndex--;
                CreateView(ViewCreatePositionIndex.Left);
                break;
            }
            FlickDirection = null;
        }
    }
    /// <summary>
    /// Indexの値を有限集合の範囲内で返します。
    /// </summary>
    /// <returns>有限集合の範囲内のindex。</returns>
    /// <param name="index">Index。</param>
    private int LoopIndex(int index)
    {
        // Mathf.Repeat also wraps negative values into 0..IndexLength-1. For example, with
        // IndexLength 5, -1 gives 4 and 5 gives 0.
        return (int)Mathf.Repeat(index, IndexLength);
    }
    /// <summary>
    /// 現在地からどのindexの要素かを返します。
    /// </summary>
    /// <returns>相対のindex。</returns>
    /// <param name="fromIndex">起点となるindex。</param>
    /// <param name="toIndex">目標となるindex。</param>
    private int RelativeIndex(int fromIndex, int toIndex)
    {
        // Adds an offset of -1, 0 or 1. Only a looping room wraps, so a non-looping room can yield
        // -1 or IndexLength, which CreateView rejects.
        int index = fromIndex + toIndex;
        if (IsLoop) {
            return LoopIndex(index);
        } else {
            return index;
        }
    }
    /// <summary>
    /// Counts the steps from fromIndex to toIndex after wrapping both, with isPositive choosing the
    /// direction. When looping it walks around the ring: with 5 angles, going forward from 4 to 1
    /// is 5 - 4 + 1 = 2, and going backward from 1 to 4 is 5 - 4 + 1 = 2. Without looping it
    /// returns the signed difference, which can be negative. Equal indices give 0.
    /// </summary>
    private int DifferentialIndex(int fromIndex, int toIndex, bool isPositive = true)
    {
        int f = LoopIndex(fromIndex);
        int t = LoopIndex(toIndex);
        if (f == t) {
            return 0;
        }
        if (IsLoop) {
            bool isSmall = (f < t);
            if (isPositive) {
                if (isSmall) {
                    return t - f;
                } else {
                    return IndexLength - f + t;
                }
            } else {
                if (isSmall) {
                    return IndexLength - t + f;
                } else {
                    return f - t;
                }
            }
        } else {
            if (isPositive) {
                return t - f;
            } else {
                return f - t;
            }
        }
    }
    /// <summary>
    /// StorySeekControllerの子をつくる。
    /// </summary>
    /// <param name="type">ビューの位置の情報</param>
    private void CreateView(ViewCreatePositionIndex type)
    {
        // The enum value is used as the offset (-1, 0 or 1). In a non-looping room, a neighbour
        // past either end, such as Left at index 0, is not built.
        int index = RelativeIndex(CurrentIndex, type.GetHashCode());
        if (!IsLoop) {
            if (index < MinIndex || MaxIndex < index) {
                return;
            }
        }
        
        var gameObjectBuilder = CreateViewBuilder(type, index);
        gameObjectBuilder.Create(SessionManager.StorySeek.ViewParent);
    }
    /// <summary>
    /// View背景のBuilderを作る。
    /// </summary>
    /// <returns>Builder</returns>
    private IVFGameObjectBuilder CreateViewBuilder(ViewCreatePositionIndex type, int createIndex)
    {
        // Each view keeps its own copy of the index it shows and of its X position. The closures
        // below share these captured locals across frames.
        int viewCurrentIndex = CurrentIndex;
        int diffLeftIndex = 0;
        int diffRightIndex = 0;
        
        float localX = type.GetHashCode() * ScreenUtil.DisplayWidth;
        float startX = localX;
        float endX = localX;
        bool isSetEndX = false;
        
        // The delegate captures the viewCurrentIndex variable itself, so OnFlick always sees the
        // view's latest index. Flicks made while the view is still sliding fail OnFlick's equality
        // check and are ignored.
        Action<VFFlickDirection> flickDelegate = (direction) => OnFlick(direction, viewCurrentIndex);
        
        var homeAngleDto = HomeDtoList[createIndex];
        var result = new VFGameObjectBuilder {
            AddSetting = (gameObject) => {
                // 子要素
                if (homeAngleDto.ChildrenItems != null && homeAngleDto.ChildrenItems.Count != 0) {
                    foreach (var child in homeAngleDto.ChildrenItems) {
                        StorySeekItemBuildHelper.Create(child, gameObject, flickDelegate);
                    }
                }
                if (homeAngleDto.ChildrenOthers != null && homeAngleDto.ChildrenOthers.Count != 0) {
                    foreach (var child in homeAngleDto.ChildrenOthers) {
                        // Child builders of this kind get the same flick handler and threshold as
                        // the background, so a swipe that starts on them still turns the room.
                        if (child is VFGameObjectBuilder) {
                            var gBuilder = (VFGameObjectBuilder)child;
                            gBuilder.OnFlick += flickDelegate;
                            gBuilder.FlickThreshold = 15f;
                        }
                        child.Create(gameObject);
                    }
                }
                // Only the view built at the centre loads its forward atlas immediately.
                // Neighbours load it in UpdatePosition when they are about to land at X = 0.
                if(type == ViewCreatePositionIndex.Center){
                    VFAtlasManager.Load(homeAngleDto.ForwardAtlas);
                }
            },
            Update = () => {
                // diffLeftIndex is 1 when CurrentIndex is one step past this view's index (a left
                // flick), so the view must move one width left. diffRightIndex is 1 in the
                // opposite case.
                diffLeftIndex = DifferentialIndex(CurrentIndex, viewCurrentIndex, false);
                diffRightIndex = DifferentialIndex(CurrentIndex, viewCurrentIndex, true);
            },
            IsDestroy = () => {
                // Only the current angle and its direct neighbours stay alive; a view is destroyed
                // once it has slid two screen widths away from the centre in either direction.
                bool isLeftDestory = localX <= -2 * ScreenUtil.DisplayWidth;
                bool isRightDestory = 2 * ScreenUtil.DisplayWidth <= localX;
                return (isLeftDestory || isRightDestory);
            },
            AfterDestroy = () => {
                // 使われないルームのアトラスはアンロードする。(サイズが大きいため)
                if (IndexLength > 3) {
                    VFAtlasManager.Unload(homeAngleDto.HomeAtlas);
                }
                homeAngleDto = null;
            },
            UpdatePosition = () => {
                // 現在地と同じだったらそのままのポジションを返す。
                if (viewCurrentIndex == CurrentIndex) {
                    return new VFPosition(localX, 0, 0);
                }
                //移動したかどうか
                if (isSetEndX == false) {
                    // EndXの値（最終的に移動する予定の場所）をセット
                    if (diffLeftIndex == 1) {
                        endX = localX - ScreenUtil.DisplayWidth;
                    } else if (diffRightIndex == 1) {
                        endX = localX + ScreenUtil.DisplayWidth;
                    }
                    
                    // An endX of 0 means this view will become the centre, so its forward atlas is
                    // loaded; any other destination unloads it.
                    if (endX == 0) {
                        VFAtlasManager.Load(homeAngleDto.ForwardAtlas);
                    } else {
                        VFAtlasManager.Unload(homeAngleDto.ForwardAtlas);
                    }
                    
                    isSetEndX = true;
                }
                // LocalXの値をスライドさせる
                float maxX = TranslateX(startX, endX, localX);
                // If the next step would pass endX, the view snaps to endX, adopts CurrentIndex as
                // its own index and resets startX, so each slide ends exactly one width away. For
                // example, at 80 units per 16 ms frame, a view heading from 0 to -640 reaches -640
                // and then snaps on the following frame.
                if (diffLeftIndex == 1 && maxX < endX || diffRightIndex == 1 && endX < maxX) {
                    viewCurrentIndex = CurrentIndex;
                    localX = endX;
                    startX = localX;
                    isSetEndX = false;       
                    return new VFPosition(localX, 0, 0);
                }
                // スライドし終わった時のLocalXの値と、現在地が変わった時の値の設定
                localX = TranslateX(startX, endX, localX);
                return new VFPosition(localX, 0, 0);
            },
            OnFlick = flickDelegate,
            FlickType = VFFlickType.LeftRight,
            FlickThreshold = 15f,
        };
        
        if (homeAngleDto.Name != null) {
            result.Name = homeAngleDto.Name;
            result.Depth = homeAngleDto.Depth;
        } else {
            result.NameAndDepth = homeAngleDto.NameAndDepth;
        }
        if (homeAngleDto.Sprite != null) {
            result.Sprite = homeAngleDto.Sprite;
        } else if (homeAngleDto.Texture != null) {
            result.Texture = homeAngleDto.Texture;
        }
        result.LocalPosition = new VFPosition(localX, 0, 0);
        result.LocalEulerAngles = new Vector3(0, 0, homeAngleDto.Rotation);
        
        return result;
    }
    /// <summary>
    /// フリック検知時の処理。
    /// </summary>
    /// <param name="direction">方向。</param>
    /// <param name="viewCurrentIndex">CreatePositionTypeに対応したindex。</param>
    private void OnFlick(VFFlickDirection direction, int viewCurrentIndex)
    {
        // A single-angle room never moves. Otherwise a flick counts only if it is sideways and
        // comes from a view resting on the current index.
        if (IndexLength == 1) {
            return;
        }
        if (direction != VFFlickDirection.Center && viewCurrentIndex == CurrentIndex) {
            // When not looping, a right flick at the first angle or a left flick at the last angle
            // would leave the strip, so it is dropped.
            if (IsLoop == false) {
                if ((CurrentIndex == MinIndex && direction == VFFlickDirection.Right)
                 || (CurrentIndex == MaxIndex && direction == VFFlickDirection.Left)) {
                    FlickDirection = null;
                    return;
                }
            }
            // Only the latest direction is kept until OnUpdate consumes it.
            FlickDirection = direction;
        }
    }
    /// <summary>
    /// 初期Xの値から終着Xの値に対して、現在地のXが移動するようにXの値を返す。
    /// </summary>
    /// <param name="startX">始点のX。</param>
    /// <param name="endX">終点のX。</param>
    /// <param name="currentX">現在地のX。</param>
    private float TranslateX(float startX, float endX, float currentX)
    {
        // The view moves toward endX at 5000 units per second scaled by frame time, which is about
        // 83 units per frame at 60 fps.
        float deltaTime = Time.deltaTime * 5000f;
        if (startX < endX) {
            return currentX + deltaTime;
        } else {
            return currentX - deltaTime;
        }
    }
}
