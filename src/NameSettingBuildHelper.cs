/*
 * Builds the name-entry popup for both first registration and later name edits: a mask, a
 * background whose texture and close button depend on the mode, two text inputs, a random-name
 * button and an OK button. Create seeds the inputs from the session's names. Building the panel
 * starts a coroutine that loads a banned-word list, and OK does nothing until that list arrives.
 * OK validates both inputs, asks for confirmation and saves through NameSettingDao. The panel is
 * closed by setting the static IsDestroy flag, which the panel's IsDestroy delegate returns.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using LANNEZO.Core;

public class NameSettingBuildHelper {
	
	/// <summary>
	/// Names and draw order of the children; each builder takes one of these through NameAndDepth.
	/// </summary>
	private enum Depth {
		Mask = 0,
		PopupBackground = 1,
		Charm = 2,
		OKButton = 3,
		CloseButton = 4,
		RandomButton = 5,
		ItemBackground = 6,
		PleaseInputText = 7,
		InputBackground = 8,
		LastNameInput = 9,
		FirstNameInput = 10,
	}
	
	
	/// <summary>
	/// Encoding name handed to the banned-word loader.
	/// </summary>
	private const string SYS_CHAR_SET = "UTF-8";
	
	/// <summary>
	/// isNewRegist fixes registration or edit mode for the whole build. Names already in the
	/// session become the default input values; a null session name leaves the static field as it
	/// was, which may still hold a name confirmed earlier.
	/// </summary>
	public void Create(bool isNewRegist) {
		IsNewRegistration = isNewRegist;
		if (SessionManager.UserStatus.UserLastName != null) {
			LastName = SessionManager.UserStatus.UserLastName.ToString();
		}
		if (SessionManager.UserStatus.UserFirstName != null) {
			FirstName = SessionManager.UserStatus.UserFirstName.ToString();
		}
		CreatePanel().Create(null);
	}
	
	private IVFPanelBuilder CreatePanel() {
		VFPanelBuilder builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.NameSetting;
		builder.Children.Add(CreateMaskBuilder());
		builder.Children.Add(CreateNameEditBackground());
		// The list loads asynchronously on the scene controller, so NgWordList stays null until
		// the coroutine ends; the OK handler checks for that.
		VFSceneManager.SceneController.StartCoroutine(LoadNgWordText());
		// IsDestroy is static and shared by every instance, so it is reset here; otherwise a true
		// left by an earlier close would be returned by this panel's delegate.
		IsDestroy = false;
		// The delegate reads the field on each call, so later assignments of true (after a save or
		// from the close button) reach the panel.
		builder.IsDestroy = builder.IsDestroy + delegate {
			return IsDestroy;
		};
		
		return builder;
	}
	
	private IVFGameObjectBuilder CreateMaskBuilder() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.LocalPosition = new VFPosition(0,0,0);
		builder.Sprite = PopUpAtlas.CommonMaskBackground;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Height = ScreenUtil.MaskHeight;
		builder.Width = ScreenUtil.MaskWidth;
		
		return builder;
	}
	
	private VFGameObjectBuilder CreateNameEditBackground() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.PopupBackground;
		if (IsNewRegistration) {
			builder.Texture = HelpAndSettingTexture.BgNameRegister;
		} else {
			builder.Texture = HelpAndSettingTexture.BgNameEdit;
		}
		builder.Position = new VFPosition(0, 26);
		builder.Animation = new PopupAnimation();
		
		builder.Children.Add(CreateCharmObjectBuilder());
		// Last-name input above first-name input: y 85 versus -2 inside the background.
		builder.Children.Add(CreateUserNameInputBuilder(true,  new VFPosition(0, 85), LastName));
		builder.Children.Add(CreateUserNameInputBuilder(false, new VFPosition(0, -2), FirstName));
		builder.Children.Add(CreateOKButtonBuilder());
		builder.Children.Add(CreateGenerateNameButtonBuilder());
		// Only edit mode gets a close button; in first registration the popup can only be left
		// through a successful OK.
		if (!IsNewRegistration) {
			builder.Children.Add(CreateCloseButton());
		}
		
		return builder;
	}
	
	//名字設定メッセージ
	private IVFGameObjectBuilder CreateCharmObjectBuilder() {
		// Pivot is set to Top after creation, so Position refers to the widget's top edge.
		VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject => {
			UIWidget widget = (UIWidget) gameObject.GetComponent(typeof(UIWidget));
			widget.pivot = UIWidget.Pivot.Top;
		});
		builder.NameAndDepth = Depth.Charm;
		builder.Sprite = HelpAndSettingAtlas.Charm;
		builder.Position = new VFPosition(147.5f, 238);
		builder.Animation = new CharmRightAnimation();
		
		return builder;
	}
	
	/// <summary>
	/// Captured in the inputs' AddSetting callbacks; the random and OK buttons get their UIInput
	/// from these, so the inputs must be built first.
	/// </summary>
	private GameObject LastNameGameObject;
	private GameObject FirstNameGameObject;
	/// <summary>
	/// Static, so confirmed names outlive this helper and serve as defaults when the session has no
	/// name.
	/// </summary>
	private static string LastName = string.Empty;
	private static string FirstName = string.Empty;
	//名前入力項目
	private IVFGameObjectBuilder CreateUserNameInputBuilder(bool isLastName, VFPosition position, string defaultName) {
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.Position = position;
		builder.NameAndDepth = Depth.LastNameInput;
		builder.Width = 200;
		int fontSize = 18;
		// The limit of 5 matches the 1 to 5 length rule in ValidateUserName.
		int characterlimit = 5;
		
		// Runs once the game object exists. It records the object for later lookup, then adds the
		// label before the input, because the input is pointed at that label.
		builder.AddSetting += gameObject => {
			if (isLastName) {
				LastNameGameObject = gameObject;
			} else {
				FirstNameGameObject = gameObject;
			}
			
			UILabel label = gameObject.AddComponent<UILabel>();
			
			BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
			// A collider is added only when none exists, sized from the builder; Width is already
			// 200, and a Height of 0 falls back to fontSize, giving 200 by 18.
			if (boxCollider == null) {
				if (builder.Width == 0) {
					builder.Width = label.text.Length * fontSize;
				}
				if (builder.Height == 0) {
					builder.Height = fontSize;
				}
				VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
			}
			label.depth = 9;
			label.bitmapFont = ResourceFont.MainFont.GetUIFont();
			label.width = builder.Width;
			label.height = builder.Height;
			label.fontSize = fontSize;
			label.fontStyle = FontStyle.Normal;
			label.color = Color.black;
			label.effectColor = Color.black;
			label.effectStyle = UILabel.Effect.None;
			label.alignment = NGUIText.Alignment.Center;
			label.overflowMethod = UILabel.Overflow.ClampContent;
			
			UIInput input = gameObject.AddComponent<UIInput>();
			
			input.label = label;
			input.value = defaultName;
			input.inputType = UIInput.InputType.Standard;
			input.onReturnKey = UIInput.OnReturnKey.Submit;
			input.characterLimit = characterlimit;
			input.activeTextColor = Color.black;
			input.caretColor = Color.black;
			input.label.color = Color.black;
			input.label.width = builder.Width;
			input.label.maxLineCount = 1;
		};
		
		return builder;
	}
	
	//ランダム入力ボタン
	private IVFGameObjectBuilder CreateGenerateNameButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.RandomButton;
		builder.Sprite = HelpAndSettingAtlas.NameEditRandom;
		builder.Position = new VFPosition(74f, -96);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Overwrites both inputs with random picks; these are checked only when OK is pressed.
		builder.OnClick = () => {
			UIInput lastNameInput = LastNameGameObject.GetComponent<UIInput>();
			lastNameInput.value = GenerateLastName();
			UIInput firstNameInput = FirstNameGameObject.GetComponent<UIInput>();
			firstNameInput.value = GenerateFirstName();
		};
		
		return builder;
	}
	
	//OKボタン
	private IVFGameObjectBuilder CreateOKButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.OKButton;
		builder.Sprite = HelpAndSettingAtlas.NameEditOK;
		builder.Position = new VFPosition(-69f, -96);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick = () => {
			// The banned-word list is still loading, so the tap is ignored until it is ready.
			if (NgWordList == null) {
				return;
			}
			UIInput lastNameInput = LastNameGameObject.GetComponent<UIInput>();
			UIInput firstNameInput = FirstNameGameObject.GetComponent<UIInput>();
			
			// All errors for both names are gathered, but only the first one is shown below.
			List<string> errorMessageList = ValidateUserName(lastNameInput.value, firstNameInput.value);
			
			// The names are copied to the static fields before the confirm popup, because
			// CreateUserNameLabel reads them to build its message.
			if (errorMessageList.Count == 0) {
				LastName = lastNameInput.value;
				FirstName = firstNameInput.value;
				
				PopupBuildHelper.CreateCommonYesNoPopup(CreatePopupLabelBuilderList(),
				                                        PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, () => {
					// The Yes callback stores the names as temporary session values and then runs
					// NameSettingDao with a result callback.
					SessionManager.UserStatus.TmpUserLastName = LastName;
					SessionManager.UserStatus.TmpUserFirstName = FirstName;
					NameSettingDao dao = new NameSettingDao((result) => {
						// On success in registration mode, an event is logged, the panel closes
						// and the story starts. In edit mode, the header is refreshed and the
						// panel closes only once the completion popup is confirmed. A failed save
						// only logs and leaves the panel open.
						if (result) {
							if(IsNewRegistration){
								FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.PlayChart, "名前登録", SessionManager.UserStatus.RegStep);
								IsDestroy = true;
								StoryManager.StartStory();
							}else{
								HeaderBuildHelper.Update();
								PopupBuildHelper.CreateCommonOKPopup(Message.ChangeCompletion, PopUpAtlas.ButtonPopupOK,
								                                     () => { IsDestroy = true;},
								                                     PopUpAtlas.CommonMaskBackground);
							}
						} else {
							Debug.Log("SaveError");
						}
					});
					dao.Execute(null);
					
				}, null, PopUpAtlas.CommonMaskBackground);
				
			} else {
				// Showing only the first error means that fixing it, for example an empty last
				// name, may reveal the next one.
				PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorMessageList[0]), null,
				                                        PopUpAtlas.CommonMaskBackground);
			}
		};
		
		return builder;
	}

	/// <summary>
	/// Body of the confirm popup: the entered full name above a confirmation line.
	/// </summary>
	private IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList() {
		IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
		list.Add(CreateUserNameLabel());
		list.Add(CreateConfirmLabel());
		
		return list;
	}
	
	private static VFLabelBuilder CreateUserNameLabel() {
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = new VFPosition(0, 52);
		// LastName and FirstName are passed as format arguments in that order.
		builder.Message = new VFMessage(string.Format(Message.NameSettingConfirmUserName.Message, LastName, FirstName));
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 22;
		builder.MaxLine = 8;
		// Name color comes from the site's hex color string; the confirm line below is plain
		// black.
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		
		return builder;
	}
	
	private VFLabelBuilder CreateConfirmLabel() {
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = new VFPosition(0, 15);
		builder.Message = new VFMessage(Message.NameSettingConfirm.Message);
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.MaxLine = 8;
		builder.FontColor = Color.black;

		return builder;
	}
	
	//Closeボタン
	private VFButtonBuilder CreateCloseButton() {
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CloseButton;
		builder.Sprite = PopUpAtlas.ButtonPopupClose;
		builder.Position = new VFPosition(0, -250);
		builder.SE = ResourceSE.SE_02;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Closes without saving; += adds to whatever handler the builder already holds.
		builder.OnClick += () => { IsDestroy = true; };
		
		return builder;
	}
	
	/// <summary>
	/// Reads the file from the streaming assets folder. It waits for the nested loader before
	/// taking the parsed data, so NgWordList is assigned only after loading ends.
	/// </summary>
	private IEnumerator LoadNgWordText() {
		string ng_word_filepath = Path.Combine(Application.streamingAssetsPath, "ng_word.txt");
		
		CsvReader = new CSVReader();
		yield return VFSceneManager.SceneController.StartCoroutine(
			CsvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));
		
		NgWordList = CsvReader.GetCSVData();
	}
	
	
	private CSVReader CsvReader;
	private List<string> NgWordList;
	
	/// <summary>
	/// Picks one entry by position: with int arguments Random.Range excludes its maximum, so
	/// decideCount runs from 1 to Count (1 to 25 here), and the loop returns the decideCount-th
	/// entry.
	/// </summary>
	private string GenerateLastName() {
		string name = string.Empty;
		
		IList<string> list = new List<string>();
		list.Add("山本");
		list.Add("兼永");
		list.Add("三川");
		list.Add("佐藤");
		list.Add("川野");
		list.Add("神崎");
		list.Add("立花");
		list.Add("櫻井");
		list.Add("宇佐見");
		list.Add("相川");
		list.Add("武井");
		list.Add("佐々木");
		list.Add("水原");
		list.Add("鈴木");
		list.Add("椎名");
		list.Add("伊吹");
		list.Add("立花");
		list.Add("一之瀬");
		list.Add("一条");
		list.Add("高梨");
		list.Add("小堺");
		list.Add("流星");
		list.Add("宇治");
		list.Add("花京院");
		list.Add("吉良");
		
		
		int checkCount = 0;
		int decideCount = UnityEngine.Random.Range(1, list.Count + 1);
		foreach (string test in list) {
			checkCount = checkCount + 1;
			if (checkCount == decideCount) {
				name = test;
				break;
			}
		}
		return name;
	}
	
	/// <summary>
	/// Same 1-based pick as GenerateLastName, over 26 entries; decideCount always falls within the
	/// list, so name is never left empty.
	/// </summary>
	private string GenerateFirstName() {
		string name = string.Empty;
		
		IList<string> list = new List<string>();
		list.Add("希");
		list.Add("陽菜");
		list.Add("結衣");
		list.Add("愛奈");
		list.Add("杏");
		list.Add("ももか");
		list.Add("ゆか");
		list.Add("ほのか");
		list.Add("ゆきな");
		list.Add("あい");
		list.Add("凛");
		list.Add("葵");
		list.Add("まどか");
		list.Add("七海");
		list.Add("帆乃香");
		list.Add("美咲");
		list.Add("芽衣");
		list.Add("愛梨");
		list.Add("杏奈");
		list.Add("洋子");
		list.Add("雅子");
		list.Add("きらら");
		list.Add("ひなた");
		list.Add("きらら");
		list.Add("芽依");
		list.Add("美桜");
		
		
		int checkCount = 0;
		int decideCount = UnityEngine.Random.Range(1, list.Count + 1);
		foreach (string test in list) {
			checkCount = checkCount + 1;
			if (checkCount == decideCount) {
				name = test;
				break;
			}
		}
		return name;
	}
	
	/// <summary>
	/// Checks each name on its own, stopping at the first rule it breaks: empty, longer than 5, a
	/// character from errorPattern, then banned words. Both names can add errors, and the
	/// banned-word step adds one entry for each banned word found.
	/// </summary>
	private List<string> ValidateUserName(string lastName, string firstName) {
		List<string> errorList = new List<string>();
		// Character class of half- and full-width spaces, regex metacharacters and some
		// punctuation; a single match fails the name.
		string errorPattern = "[\\\\ \\　\\^\\.\\$\\*\\?\\|\\(\\)\\[\\]\\{\\}\\+\\-,:;_\\&\\#\\'\\\"]";
		
		if (lastName == String.Empty) {
			errorList.Add("名字が入力されていません");
		} else if (lastName.Length <= 0 || 5 < lastName.Length) {
			errorList.Add("名字は1 〜 5文字以内で入力してください");
		} else if (Regex.IsMatch(lastName, errorPattern)) {
			errorList.Add("名字に特殊な文字が含まれています");
		} else {
			// IndexOf is a substring test, so a banned word anywhere in the name matches;
			// NgWordList must already be loaded, which the OK handler ensures.
			AotSafe.ForEach<string>(NgWordList, (ng_word) => {
				if (lastName.IndexOf(ng_word) > -1) {
					errorList.Add("名字にNGワードが含まれています");
				}
			});
		}
		
		if (firstName == String.Empty) {
			errorList.Add("名前が入力されていません");
		} else if (firstName.Length <= 0 || 5 < firstName.Length) {
			errorList.Add("名前は1 〜 5文字以内で入力してください");
		} else if (Regex.IsMatch(firstName, errorPattern)) {
			errorList.Add("名前に特殊な文字が含まれています");
		} else {
			AotSafe.ForEach<string>(NgWordList, (ng_word) => {
				if (firstName.IndexOf(ng_word) > -1) {
					errorList.Add("名前にNGワードが含まれています");
				}
			});
		}
		
		return errorList;
	}
	
	/// <summary>
	/// Static and shared across instances; the panel's delegate returns it, and setting it true
	/// closes the panel.
	/// </summary>
	private static bool IsDestroy;
	/// <summary>
	/// Chosen in Create; it picks the background texture, whether a close button exists and what
	/// happens after saving.
	/// </summary>
	private bool IsNewRegistration;
}
