/*
 * Turns a built label into a text field. InputSetting is subscribed after the base constructor has
 * run, so it runs after the handlers the base constructors added. It expects the UILabel to be on
 * the object already. It seeds the input with the label's text and sizes a box collider to the
 * label's final width and height.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A label the player types into (UIInput); OnChange gets the text after each change.
	/// </summary>
	public class VFInputBuilder : VFLabelBuilder
	{
		public VFInputBuilder(Action<GameObject> callback = null) : base(callback)
		{
			BuilderSetting += InputSetting;
		}

		public int CharacterLimit { get; set; }
		public Color? CaretColor { get; set; }
		public Color? SelectionColor { get; set; }
		public Action<IVFMessage> OnChange { get; set; }

		private void InputSetting(GameObject gameObject)
		{
			var label = gameObject.GetComponent<UILabel>();
			var input = gameObject.AddComponent<UIInput>();
			input.label = label;
			input.characterLimit = CharacterLimit;
			if (CaretColor.HasValue) {
				input.caretColor = CaretColor.Value;
			}
			if (SelectionColor.HasValue) {
				input.selectionColor = SelectionColor.Value;
			}
			input.value = label.text;
			if (OnChange != null) {
				EventDelegate.Add(input.onChange, () => OnChange(new VFMessage(input.value)));
			}
			VFBuildHelper.AddBoxCollider(gameObject, label.width, label.height);
		}
	}
}
