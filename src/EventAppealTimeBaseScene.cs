/*
 * Scene for the appeal-time event. It supplies data access objects and BGM, plus the common
 * header, footer, a full-screen mask and, outside fever start, banner panels. Init then either
 * starts the opening animation chain or builds the top screen. The IsEventStartAnimation session
 * flag selects both paths; when it is set, PanelList clears it, returns null and creates the
 * panels itself after a 1.5-second delay.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LANNEZO.Core;

public class EventAppealTimeBaseScene : AbstractVFScene {

	enum Depth {
		Mask,
	}

	/// <summary>
	/// With EventFeverStartFlag set, no banner daos are requested and null is returned.
	/// </summary>
	protected override IList<IVFDao> DaoList {
		get {
			// daoを作成して返します。
			IList<IVFDao> daoList = null;

			if(!SessionManager.EventAppealTime.EventFeverStartFlag) {
				daoList = BannerBuildHelper.GetDaoList(AddDaoList,BannerType.FooterAndroid);
			}

			return daoList;
		}
	}

	public override IVFResourceBGM BGM {
		get { return ResourceBGM.BGM08; }
	}

	public override IList<IVFPanelBuilder> PanelList {
		get {

			// panelを作成して返します。
			var panelList = new List<IVFPanelBuilder>();

			panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());

			// フッターAパネルを追加
			panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));

			// マスクパネルを追加
			panelList.Add(CreateMaskPanel());

			if(!SessionManager.EventAppealTime.EventFeverStartFlag) {
				// バナーを最後に作成する
				panelList.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));
			}

			// Init also branches on this flag, so whichever of Init and this getter reads it later
			// sees false.
			if (SessionManager.EventAppealTime.IsEventStartAnimation) {
				SessionManager.EventAppealTime.IsEventStartAnimation = false;

				VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
				return null;
			}

			return panelList;

		}
	}

	public override void Init() {

		EventAppealTimeHelper.IsEventTop = false;

		// マスクフラグの初期化
		SessionManager.EventAppealTime.EventMaskValidFlag = false;

		//少し怖いが一応（フラグが生き残っていたら）
		if(SessionManager.Story.IsFromBetweenStory) {
			SessionManager.Story.IsFromBetweenStory = false;
		}

		if (SessionManager.EventAppealTime.IsEventStartAnimation) {

			// スタート演出(スタート演出,選択肢演出)
			EventAppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
		} else {

			// トップ画面作成
			EventAppealTimeTopBuildHelper.Create();
		}
	}

	#region Mask

	IVFPanelBuilder CreateMaskPanel() {
		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.AppealTimeTotalMask;
		builder.Children.Add(CreateMaskBuilder());

		return builder;
	}

	IVFGameObjectBuilder CreateMaskBuilder() {
		// Starts at zero scale, so the mask is hidden. UpdateScale then returns one while
		// EventMaskValidFlag is true and zero otherwise, covering the full display size.
		var scale = Vector3.zero;

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.LocalScale = scale;
		builder.LocalPosition = new VFPosition(VFPositionType.Center);
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.UpdateScale += () => {
			if (SessionManager.EventAppealTime.EventMaskValidFlag) {
				scale = Vector3.one;

				return scale;
			} else {
				scale = Vector3.zero;

				return scale;
			}
		};

		return builder;
	}

	/// <summary>
	/// Creates the header, footer, mask and any banner panel 1.5 seconds after the start animation
	/// begins.
	/// </summary>
	IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList) {
		yield return new WaitForSeconds(1.5f);

		foreach (var panel in panelList) {
			panel.Create();
		}
	}

	#endregion
}
