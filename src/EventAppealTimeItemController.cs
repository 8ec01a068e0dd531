/*
 * Runs the countdown timer and the item footer on the appeal-time event choice screen. Init sets
 * up the timer labels and gage, resets the used-item list, and builds the item bar when any item
 * has a nonzero count (the tutorial uses its own list). Builders store the objects they create
 * into fields through their AddSetting callbacks. FixedUpdate refreshes the countdown while
 * IsTimerMoving is set and clicks choice A when time runs out, while Update slides the footer and
 * fades deleted choices. Every item click goes through OnItemClickCommon, which stops the timer,
 * plays an effect, greys the icon and runs an optional callback after the item animation. Init
 * must run before StartTimer or any click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeItemController : MonoBehaviour
{
    /*
     * CONSTANT
     */
    private const string TimerTweenColor = "#FFA3F7";

    /// <summary>
    /// Draw depths for the item bar's children, passed to builders through NameAndDepth, so
    /// FooterMask (10) draws above the icons and count badges.
    /// </summary>
    private enum Depth
    {
        Timer = 0,
        ItemBarBackground = 1,
        ItemStopTimeLimit = 2,
        ItemDeleteChoice = 3,
        ItemThreeTimesFever = 4,
        ItemTenTimesOnce = 5,
        Item5 = 6,
        ItemCountBase = 7,
        ItemCount = 8,
        FooterBack = 9,
        FooterMask = 10,
    }

    /// <summary>
    /// Item ids read from EventAppealTimeItemDto.Id; CreateItemIconBase switches on them to choose
    /// textures and a fixed footer slot.
    /// </summary>
    private enum ItemId
    {
        unlimit_timer = 1,
        delete_selection = 2,
        fever_ten_min_three_times = 3,
        one_chance_ten_times = 4,
        fever_five_min_five_times = 5
    }

    /*
     * FIELD
     */
    private bool IsTimerMoving;
    /// <summary>
    /// Holds the remaining seconds. Init sets it to 15 once, and after that this class only reads
    /// TimeLimit from it.
    /// </summary>
    private TimeLimitController TimeLimitController;

    private UISprite TimerGageSprite;
    private UILabel TimerLabelInteger;
    private UILabel TimerLabelDecimal;
    private TweenColor TimerGageTweenColor;
    /// <summary>
    /// Starting limit, used as the denominator of the gage fill ratio.
    /// </summary>
    private float InitTime;

    private Transform FooterTransform;
    private Transform FooterBackTransform;
    /// <summary>
    /// Set by CreateFooterMaskBuilder's AddSetting. It stays null until the item bar is built, and
    /// SwitchFooterMask allows for that.
    /// </summary>
    private GameObject FooterMask;
    
    /// <summary>
    /// While true, Update slides the footer back up to y = 0 and then clears this flag.
    /// </summary>
    private bool IsHideItemBar;

    /// <summary>
    /// Choice ids returned by the delete-selection request. DeleteSelection waits until this is
    /// non-null and reads its first two entries.
    /// </summary>
    private VFJsonArray DeleteSelectionList;

    /// <summary>
    /// The two choice textures that Update fades out once StartDeleteSelectionFlag is set.
    /// </summary>
    private UITexture DeleteTargetSelection1;
    private UITexture DeleteTargetSelection2;
    private bool StartDeleteSelectionFlag;
    /// <summary>
    /// One alpha shared by both deleted choices; it counts down from 1.
    /// </summary>
    private float DeletingSelectionAlpha = 1f;

    /// <summary>
    /// Count labels keyed by item id, added as each label object is created. SubtractItemCount only
    /// updates items found here.
    /// </summary>
    private Dictionary<int, UILabel> CountLabelDict = new Dictionary<int, UILabel>();
    /// <summary>
    /// The stop-time button, kept so the other items' clicks can grey it out through
    /// ChangeTimeStopItemTextureToDisable.
    /// </summary>
    private GameObject TimeLimitStopItemObject;
    
    /*
     * PUBLIC METHODS
     */
    public void Init(List<EventAppealTimeItemDto> itemList)
    {
        Transform animRoot = transform.FindChild("AnimRoot");
        Transform timerBase = animRoot.FindChild("Timer/Base");
        FooterTransform = animRoot.FindChild("Footer");
        FooterBackTransform = FooterTransform.FindChild("Back");

        TimerGageSprite = timerBase.FindChild("Gage").GetComponent<UISprite>();
        TimerLabelInteger = timerBase.FindChild("Label1").GetComponent<UILabel>();
        TimerLabelDecimal = timerBase.FindChild("Label2").GetComponent<UILabel>();
        // The gage tween is created disabled and ping-pongs every 0.5 s between white and the
        // warning colour; FixedUpdate starts it in the last 3 seconds.
        var tweenColor = TimerGageSprite.gameObject.AddComponent<TweenColor>();
        tweenColor.style = UITweener.Style.PingPong;
        tweenColor.from = Color.white;
        tweenColor.to = TimerTweenColor.HexToColor();
        tweenColor.duration = 0.5f;
        tweenColor.enabled = false;
        TimerGageTweenColor = tweenColor;

        // The limit is 15 seconds. The count only starts in StartTimer, so the labels below show
        // the full value until then.
        TimeLimitController = timerBase.gameObject.AddComponent<TimeLimitController>();
        TimeLimitController.TimeLimit = 15;
        InitTime = TimeLimitController.TimeLimit;

        // Splits the formatted limit across the two labels: 15 becomes "15.00", which gives "15."
        // and "00".
        var splittedTime = InitTime.ToString("00.00").Split('.');
        TimerLabelInteger.text = splittedTime[0] + ".";
        TimerLabelDecimal.text = splittedTime[1];

        // In the tutorial the passed list is ignored and a fixed item set is shown instead.
        if (SessionManager.EventAppealTime.TutorialFlag)
        {
            itemList = CreateTutorialItemDtoList();
        }

        /*==============================================

            Item bar

        ==============================================*/
        SessionManager.EventAppealTime.EventUsedItemIdList = new List<int>();
        // Find returns null when every count is zero, so the bar is built only if at least one
        // item has a nonzero count; the used-id list above is reset either way.
        if (itemList.Find(itemDto => itemDto.Count != 0) != null)
        {
            
            // footer back
            var texture = FooterBackTransform.GetComponent<UITexture>();
            // Moves the footer back down by its own height, below the resting y = 0 that Update
            // slides it back to.
            FooterBackTransform.localPosition = new Vector3(0, -texture.height);
            
            // footer icon
            CreateItemBar(itemList).Create(FooterTransform.gameObject);

            // to top
            texture.depth = 9;
        }
        /*==============================================

            Item bar

        ==============================================*/
    }

    /// <summary>
    /// Sets the local display flag and starts the countdown. TimeLimitController must already exist
    /// from Init.
    /// </summary>
    public void StartTimer()
    {
        this.IsTimerMoving = true;
        this.TimeLimitController.StartTimer();
    }

    /// <summary>
    /// Clears only the local flag, so FixedUpdate stops refreshing the labels and no longer picks
    /// choice A automatically.
    /// </summary>
    public void StopTimer()
    {
        this.IsTimerMoving = false;
    }

    public void SwitchFooterMask(bool flag)
    {
        // Returns early when the item bar was never built, because only the mask builder sets
        // FooterMask.
        if (this.FooterMask == null) return;
        this.FooterMask.SetActive(flag);
    }

    /*
     * PRIVATE METHODS
     */
    private List<EventAppealTimeItemDto> CreateTutorialItemDtoList()
    {
        var returnList = new List<EventAppealTimeItemDto>();
        // Builds ids 1 to 4. Only id 2 (delete selection) gets a count of 1, so the other tutorial
        // icons are drawn disabled.
        for (var i = 1; i <= 4; i++)
        {
            var itemDto = new EventAppealTimeItemDto();
            itemDto.Id = i;
            itemDto.Count = i == 2 ? 1 : 0;

            returnList.Add(itemDto);
        }
        return returnList;
    }
    
    private void Update()
    {
        // ====== The footer transition ======
        if (IsHideItemBar)
        {
            // Slides up at 350 units per second, about 5.8 units per frame at 60 fps. The position
            // is clamped to 0 so it does not overshoot.
            var posY = FooterBackTransform.localPosition.y + (Time.deltaTime * 350f);
            if(posY >= 0f)
            {
                posY = 0f;
                IsHideItemBar = false;
            }
            FooterBackTransform.localPosition = new Vector3(0f, posY);
        }

        // ====== Delete selection ======
        if (StartDeleteSelectionFlag)
        {
            // Fades at 1.5 per second, so going from 1 to 0 takes about 0.67 s. A value below 0 is
            // written once before the flag clears.
            DeletingSelectionAlpha -= Time.deltaTime * 1.5f;
            DeleteTargetSelection1.alpha = DeletingSelectionAlpha;
            DeleteTargetSelection2.alpha = DeletingSelectionAlpha;
            if(DeletingSelectionAlpha <= 0f)
            {
                StartDeleteSelectionFlag = false;
            }
        }
    }

    private void FixedUpdate()
    {
        if (!IsTimerMoving) return;
        // timelimit 0
        if (TimeLimitController.TimeLimit <= 0f)
        {
            // The timer stops before choice A is clicked, so this branch runs only once. The
            // labels are forced to zero rather than showing a negative time.
            this.StopTimer();
            ExecuteButtonA();
            TimerLabelInteger.text = "00.";
            TimerLabelDecimal.text = "00";
            return;
        }

        // For example, 7.346 formats as "07.35" and shows as "07." and "35". The fill is the share
        // of InitTime left, so 7.5 of 15 gives 0.5.
        var splittedTime = TimeLimitController.TimeLimit.ToString("00.00").Split('.');
        TimerLabelInteger.text = splittedTime[0] + ".";
        TimerLabelDecimal.text = splittedTime[1];
        TimerGageSprite.fillAmount = TimeLimitController.TimeLimit / InitTime;

        // From 5 seconds left, the gage is tinted with the warning colour on every step.
        if (TimeLimitController.TimeLimit <= 5f)
        {
            TimerGageSprite.color = TimerTweenColor.HexToColor();
        }
        
        // Checking enabled means PlayForward starts the ping-pong tween once, not on every step.
        if (TimeLimitController.TimeLimit <= 3f && !TimerGageTweenColor.enabled)
        {
            TimerGageTweenColor.PlayForward();
        }
    }

    private void ExecuteButtonA()
    {
        // Calls choice A's click handler as if the player had tapped it; the timeout path uses
        // this as the default answer.
        SessionManager.EventAppealTime.EventChoiceA.GetComponent<VFButtonController>().ButtonBuilder.OnClick();
    }

    #region - ITEM BAR BUILDER -
    /// <summary>
    /// The bar holds the background (which carries the mask) and the icon row. Its depth is two
    /// above the selection footer panel value.
    /// </summary>
    private IVFGameObjectBuilder CreateItemBar(List<EventAppealTimeItemDto> itemList)
    {
        var itemBarBuilder = new VFGameObjectBuilder();
        itemBarBuilder.Name = "ItemBar";
        itemBarBuilder.Depth = PanelDepth.AppealTimeSelectionFooter.GetHashCode() + 2;
        itemBarBuilder.Children.Add(CreateItemBarBackground());
        itemBarBuilder.Children.Add(CreateItemIconBase(itemList));
        return itemBarBuilder;
    }

    private VFGameObjectBuilder CreateItemBarBackground()
    {
        var backgroundBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ItemBarBackground,
            Texture = EventAppealTimeTexture.ItemFooter
        };
        // The mask is added as a child once the background object exists, sized from its texture
        // so it covers the whole bar.
        backgroundBuilder.AddSetting += gameobject =>
        {
            var textureComponent = gameobject.GetComponent<UITexture>();

            // for mask view
            backgroundBuilder.Children.Add(CreateFooterMaskBuilder(textureComponent.width, textureComponent.height));
            return;
        };
        return backgroundBuilder;
    }

    private VFGameObjectBuilder CreateItemIconBase(List<EventAppealTimeItemDto> itemList)
    {
        var itemIconBaseBuilder = new VFGameObjectBuilder();
        itemIconBaseBuilder.Name = "ItemIconBase";
        itemIconBaseBuilder.LocalPosition = new VFPosition(0, -10);

        // each item icons are determined by the position 
        foreach (var item in itemList)
        {
            // Ids without a case here, such as 3 and 5, get no button, and continue moves on to
            // the next item. Textures are stored on the DTO so the disable steps can read
            // OffTexture later.
            switch ((ItemId)item.Id)
            {
                case ItemId.unlimit_timer:
                    item.OnTexture = EventAppealTimeTexture.ItemStopTimeLimitOn;
                    item.OffTexture = EventAppealTimeTexture.ItemStopTimeLimitOff;
                    itemIconBaseBuilder.Children.Add(CreateItemStopTimeLimit(item));
                    continue;
                case ItemId.delete_selection:
                    item.OnTexture = EventAppealTimeTexture.ItemDeleteChoiceOn;
                    item.OffTexture = EventAppealTimeTexture.ItemDeleteChoiceOff;
                    itemIconBaseBuilder.Children.Add(CreateItemDeleteChoice(item));
                    continue;
                case ItemId.one_chance_ten_times:
                    item.OnTexture = EventAppealTimeTexture.ItemTenTimesOnceOn;
                    item.OffTexture = EventAppealTimeTexture.ItemTenTimesOnceOff;
                    itemIconBaseBuilder.Children.Add(CreateItemTenTimesOnce(item));
                    continue;
            }
        }
        return itemIconBaseBuilder;
    }

    /// <summary>
    /// Stop-time button in the left slot. It plays the timer effect and has no end callback.
    /// </summary>
    private VFGameObjectBuilder CreateItemStopTimeLimit(EventAppealTimeItemDto item)
    {
        var buttonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ItemStopTimeLimit,
            Texture = item.OnTexture,
            LocalPosition = new VFPosition(-121.5f, 0, 0)
        };
        buttonBuilder.AddSetting += gameobject =>
        {
            // Kept in a field rather than a local, because the other items' clicks disable this
            // button too.
            this.TimeLimitStopItemObject = gameobject;
            return;
        };
        buttonBuilder.OnClick += delegate
        {
            Action startAction = EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayTimerEffect;
            OnItemClickCommon(this.TimeLimitStopItemObject, item, startAction);
            return;
        };

        CheckAndCreateCountLabel(buttonBuilder, item);
        return buttonBuilder;
    }

    private VFGameObjectBuilder CreateItemDeleteChoice(EventAppealTimeItemDto item)
    {
        // Captured by the click handler and filled in by AddSetting when the button object is
        // created.
        GameObject itemObject = null;

        var buttonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ItemDeleteChoice,
            Texture = item.OnTexture,
            LocalPosition = new VFPosition(0, 0)
        };
        buttonBuilder.AddSetting += gameobject =>
        {
            itemObject = gameobject;
            return;
        };
        buttonBuilder.OnClick += delegate
        {
            // getting data before event choice
            SessionManager.EventAppealTime.EventQuestionIdForDeleteQuestion = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);

            // The callback only stores the list. DeleteSelection runs after the item animation and
            // waits until the list is non-null.
            new EventAppealTimeDeleteSelectionDao(deleteSelectionList =>
            {
                DeleteSelectionList = deleteSelectionList;
            }).Execute();

            Action startAction = EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayChoiceEffect;
            Action endAction = () =>
            {
                VFSceneManager.SceneController.StartCoroutine(DeleteSelection());
            };

            OnItemClickCommon(itemObject, item, startAction, endAction);

            if (SessionManager.EventAppealTime.TutorialFlag)
            {
                EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.WaitNext2);
            }

            // Using this item also greys out the time-stop item.
            ChangeTimeStopItemTextureToDisable();
        };

        CheckAndCreateCountLabel(buttonBuilder, item);
        return buttonBuilder;
    }

    private IEnumerator DeleteSelection()
    {
        // The item mask stays on until both choices are found and disabled.
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(true);
        while (DeleteSelectionList == null)
        {
            yield return null;
        }

        // deleting choice id 2
        var deleteObjectList = new List<GameObject>();
        // Only the first two returned ids are used, so the list must hold at least two. An id that
        // matches none of A, B or C is taken to be choice D.
        for (var i = 0; i < 2; i++)
        {
            var choiceId = DeleteSelectionList.GetInt(i);
            var session = SessionManager.EventAppealTime;

            var key = EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id.ToString();
            if (session.EventChoiceAInfo.GetInt(key) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceA);
            }
            else if (session.EventChoiceBInfo.GetInt(key) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceB);
            }
            else if (session.EventChoiceCInfo.GetInt(key) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceC);
            }
            else
            {
                deleteObjectList.Add(session.EventChoiceD);
            }
        }

        // Colliders are turned off first so the fading choices cannot be tapped; Update then fades
        // both textures.
        deleteObjectList.ForEach(deleteObject => deleteObject.GetComponent<BoxCollider>().enabled = false);

        DeleteTargetSelection1 = deleteObjectList[0].GetComponent<UITexture>();
        DeleteTargetSelection2 = deleteObjectList[1].GetComponent<UITexture>();
        this.StartDeleteSelectionFlag = true;
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(false);
    }
    
    /// <summary>
    /// Fever button at x = 50. After the item animation, its end callback switches the selection
    /// effects from normal to fever 3.
    /// </summary>
    private VFGameObjectBuilder CreateItemThreeTimesFever(EventAppealTimeItemDto item)
    {
        GameObject itemObject = null;

        var buttonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ItemThreeTimesFever,
            Texture = item.OnTexture,
            LocalPosition = new VFPosition(50, 0)
        };
        buttonBuilder.AddSetting += gameobject =>
        {
            itemObject = gameobject;
            return;
        };
        buttonBuilder.OnClick += delegate
        {
            Action startAction = EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayFever3Effect;
            Action endAction = () =>
            {
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOnEffectFever3();
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOffEffectNormal();
            };

            OnItemClickCommon(itemObject, item, startAction, endAction);

            ChangeTimeStopItemTextureToDisable();
        };

        // Passing false disables this button while a fever rate is active.
        CheckAndCreateCountLabel(buttonBuilder, item, false);
        return buttonBuilder;
    }

    /// <summary>
    /// Right-slot button. After the item animation, the selection effects switch from normal to
    /// fever 10.
    /// </summary>
    private VFGameObjectBuilder CreateItemTenTimesOnce(EventAppealTimeItemDto item)
    {
        GameObject itemObject = null;

        var buttonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ItemTenTimesOnce,
            Texture = item.OnTexture,
            LocalPosition = new VFPosition(121.5f, 0)
        };
        buttonBuilder.AddSetting += gameobject =>
        {
            itemObject = gameobject;
            return;
        };
        buttonBuilder.OnClick += delegate
        {
            Action startAction = EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayFever10Effect;
            Action endAction = () =>
            {
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOnEffectFever10();
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOffEffectNormal();
            };

            OnItemClickCommon(itemObject, item, startAction, endAction);

            ChangeTimeStopItemTextureToDisable();
        };

        CheckAndCreateCountLabel(buttonBuilder, item, false);
        return buttonBuilder;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the button is disabled when the count is 0 or less, or
    /// when ItemFeverRateTop is a defined EventFeverRate value and the caller passed false.
    /// </summary>
    private void CheckAndCreateCountLabel(VFButtonBuilder builder, EventAppealTimeItemDto item, bool isFeverEnabled = true)
    {
        // new feature: can't pick other item in fever mode.
        if ((Enum.IsDefined(typeof (EventAppealTimeHelper.EventFeverRate),
            SessionManager.EventAppealTime.ItemFeverRateTop)) && !isFeverEnabled
            || item.Count <= 0)
        {
            // A disabled button shows the off texture and reports itself as not enabled; the white
            // disabled colour keeps the texture from being darkened.
            builder.Texture = item.OffTexture;
            builder.IsEnabled += () => false;
            builder.Disabled = Color.white;
        }

        // Do not display a count label in the tutorial.
        if (!SessionManager.EventAppealTime.TutorialFlag && item.Count > 0)
        {
            builder.Children.Add(CreateCountBase(item));
        }
    }

    private VFGameObjectBuilder CreateCountBase(EventAppealTimeItemDto item)
    {
        var countBaseBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ItemCountBase,
            Texture = EventAppealTimeTexture.ItemCountBase,
            LocalPosition = new VFPosition(-38.5f, 29)
        };
        countBaseBuilder.Children.Add(CreateCountLabel(item));
        return countBaseBuilder;
    }

    private VFLabelBuilder CreateCountLabel(EventAppealTimeItemDto item)
    {
        var itemCount = item.Count;
        // The display is capped at two digits, so a count of 150 shows as 99.
        if (itemCount > 99) itemCount = 99;

        var countLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.ItemCount,
            LocalPosition = new VFPosition(-1.7f, 0),
            Message = new VFMessage(itemCount.ToString()),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.white,
            Width = 100,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ClampContent,
        };
        countLabelBuilder.AddSetting += gameobject =>
        {
            // Dictionary.Add throws if two created labels share an item id.
            CountLabelDict.Add(item.Id, gameobject.GetComponent<UILabel>());
            return;
        };
        return countLabelBuilder;
    }

    void OnItemClickCommon(GameObject clickedItem, EventAppealTimeItemDto item, Action effect, Action animationEndCallback = null)
    {
        // The two masks block further input, the used id is recorded outside the tutorial, and the
        // timer display stops before the effect plays.
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(true);

        if (!SessionManager.EventAppealTime.TutorialFlag)
        {
            SessionManager.EventAppealTime.EventUsedItemIdList.Add(item.Id);
        }

        SwitchFooterMask(true);
        StopTimer();
        effect();
        // Both coroutines run on the scene controller, not on this component.
        VFSceneManager.SceneController.StartCoroutine(ChangeItemTextureToDisable(clickedItem, item.OffTexture));
        // StartCoroutine runs ItemAnimationEndCallback up to its first yield straight away. If
        // IsAnimationPlaying is still false here, the masks lift and the callback runs at once.
        VFSceneManager.SceneController.StartCoroutine(ItemAnimationEndCallback(animationEndCallback));
        SubtractItemCount(item);
    }

    IEnumerator ItemAnimationEndCallback(Action callback = null)
    {
        // Checks once per frame until the item animation ends.
        while (EventAppealTimeAnimationBuildHelper.ItemAnimationController.IsAnimationPlaying)
        {
            yield return null;
        }

        // Both masks are lifted before the callback, so the callback starts with input unblocked.
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(false);

        SwitchFooterMask(false);
        
        if (callback != null)
        {
            callback();
        }
    }

    void SubtractItemCount(EventAppealTimeItemDto item)
    {
        // Items with no count label (tutorial, or no count) are skipped.
        if (!CountLabelDict.ContainsKey(item.Id))
        {
            // ignore.
            return;
        }

        // Only the label text changes and item.Count keeps its value, so a count of 3 shows 2
        // after one use.
        var itemCount = item.Count - 1;
        // Uses the same two-digit cap as CreateCountLabel, so 150 minus 1 still shows 99.
        if (itemCount > 99) itemCount = 99;
        CountLabelDict[item.Id].text = itemCount.ToString();
    }

    /*==============================================

        Footer mask

    ==============================================*/
    private IVFGameObjectBuilder CreateFooterMaskBuilder(int width, int height)
    {
        // The mask is sized to the background and drawn at the top FooterMask depth; AddSetting
        // stores it for SwitchFooterMask.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FooterMask;
        builder.Width = width;
        builder.Height = height;
        builder.AddSetting += gameobject =>
        {
            FooterMask = gameobject;
            return;
        };
        return builder;
    }
    /*==============================================

        Footer mask

    ==============================================*/

    /*==============================================

        Animation

    ==============================================*/
    IEnumerator ChangeItemTextureToDisable(GameObject clickedItem, IVFTexture offTexture)
    {
        // Waits 0.15 s after the click before swapping in the off texture.
        yield return new WaitForSeconds(0.15f);
        
        clickedItem.GetComponent<UITexture>().mainTexture = offTexture.GetTexture();
        var button = clickedItem.GetComponent<UIButton>();
        // The white disabled colour keeps the off texture untinted once the button is disabled.
        button.disabledColor = Color.white;
        button.isEnabled = false;
    }

    void ChangeTimeStopItemTextureToDisable()
    {
        // Uses the fixed stop-time off texture. TimeLimitStopItemObject must have been set when
        // that button was built.
        VFSceneManager.SceneController.StartCoroutine(ChangeItemTextureToDisable(this.TimeLimitStopItemObject, EventAppealTimeTexture.ItemStopTimeLimitOff));
    }

    /*==============================================

        Animation

    ==============================================*/
    #endregion
}
