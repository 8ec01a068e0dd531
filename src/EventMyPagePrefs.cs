/*
 * Keeps event my page display state through the base prefs Load and Save, keyed by the private
 * enum. It stores the event id whose initial popup was last shown, and the last display time of
 * each of the three item-appeal popups as a Unix-time string.
 */
using LANNEZO.Core;

public class EventMyPagePrefs : AbstractVFPrefs
{
	private enum EventMyPagePrefsKey
	{
		InitialPopupShowedEventId,
		ItemAppealPopup1DateAndTime,
		ItemAppealPopup2DateAndTime,
		ItemAppealPopup3DateAndTime
	}

	public static int ShowedInitialPopupEventId
	{
		get
		{
			// Returns 0 until some event id has been saved.
			return Load(EventMyPagePrefsKey.InitialPopupShowedEventId, 0);
		}
		set
		{
			Save(EventMyPagePrefsKey.InitialPopupShowedEventId, value);
		}
	}

	public static string ShowedItemAppealPopup1DateAndTime
	{
		get
		{
			// Returns "0" when this popup has never been recorded.
			return Load(EventMyPagePrefsKey.ItemAppealPopup1DateAndTime, "0");
		}
		set
		{
			Save(EventMyPagePrefsKey.ItemAppealPopup1DateAndTime, value);
		}
	}

	public static string ShowedItemAppealPopup2DateAndTime
	{
		get
		{
			return Load(EventMyPagePrefsKey.ItemAppealPopup2DateAndTime, "0");
		}
		set
		{
			Save(EventMyPagePrefsKey.ItemAppealPopup2DateAndTime, value);
		}
	}

	public static string ShowedItemAppealPopup3DateAndTime
	{
		get
		{
			return Load(EventMyPagePrefsKey.ItemAppealPopup3DateAndTime, "0");
		}
		set
		{
			Save(EventMyPagePrefsKey.ItemAppealPopup3DateAndTime, value);
		}
	}
}
