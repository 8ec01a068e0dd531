/*
 * Runs the startup step: it loads top-page data, sends install and launch tracking events, then
 * goes through a chain of checks, first free disk space and then device support. Each warning
 * popup's callback continues the chain, so warnings never block it. The chain ends in a move to
 * the start or movie scene, chosen by registration step.
 */
using UnityEngine;
using LANNEZO.Core;

public class InitScene : AbstractVFScene
{
	private const long NeedDiskSpace = 400L;
	
	private static readonly int MegaByte = 1048576;
	private bool IsUnsupported;
	
	public override void Init(){
		//初期化が呼ばれる度にDBにアクセスしなくていいように、初期化でゲームスタートフラグ管理
		SessionManager.Story.PlayableFlag = true;
		
		//トップページDB読み込み
		TopDao dao = new TopDao((isUnsupported) => { IsUnsupported = isUnsupported; },
		                          (operation, retryCount, e) => {
									// Failures with a retry count up to 5 get a retry popup; from
									// the sixth on, only an application restart is offered.
									if (retryCount <= 5) {
										ErrorPopupBuildHelper.CreateRetryPopup(operation);
									} else {
										ErrorPopupBuildHelper.CreateApplicationRestartPopup(operation);
									}
								});
		dao.Execute((result) => {
			// A false result stops here, so no tracking and no scene move happen.
			if (!result) {
				return;
			}
			
			InformSDK();
			CheckDeviceShortage();
		});
	}
	

	
	private void InformSDK(){
		//adjustSDK　インストール通知
		//ユーザーID発行時に1回のみの実行
		//再ダウンロード、端末変更時にSharePreferenceクリアされるため、
		//このタイミングの製造番号dl_ap_uidで登録する
		if (!UserPrefs.IsAdjustInformInstall) {
			AdjustSettings.TrackEventInstall();
			UserPrefs.IsAdjustInformInstall = true;
			FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.PlayChart, "ユーザーID発行", SessionManager.UserStatus.RegStep);
		}
		//ADjustSDK　起動　ユーザー数集計
		AdjustSettings.TrackEventStart();
		
		TapjoySettings.SetFunction();
		
	}
	
	private void CheckDeviceShortage() {
		
		// Because the constant is a long, the product stays long: 400 * 1048576 = 419,430,400
		// bytes. With less free space, an alert is shown whose callback still goes on to the
		// device check.
		if (VFDownloadDirectory.Persistent.FreeSize < NeedDiskSpace * MegaByte) {
			PopupBuildHelper.CreateCommonAlertPopup(Message.ShortageDiskSpaceAlert,
			                                        CheckUnsupportedDevice);
		} else {
			CheckUnsupportedDevice();
		}
	}
	
	private void CheckUnsupportedDevice() {
		// IsUnsupported was set by the TopDao callback during loading; the alert only warns, and
		// its callback still moves on.
		if (IsUnsupported) {
			PopupBuildHelper.CreateCommonAlertPopup(Message.UnsupportedAlert, MoveScene);
		} else {
			MoveScene();
		}
	}
	
	private void MoveScene(){
		VLinkPlugin.AccessVLinkAPI("9", SiteSettings.ContentsId, UserPrefs.DlapUid);
		
		//遷移
		if(SessionManager.UserStatus.RegStep >= RegistrationStep.Regist_Step226) {
			Scene.Start.Move();
		} else {
			Scene.Movie.Move();
		}
	}
}
