/*
 * Holds the state of the room-search scene: the current room, its name, the event database file
 * name and the parent object for views. Setting Name clears everything, then either builds one of
 * the fixed rooms in code or treats any other name as the event database file name. The scene then
 * uses that file name to load and assemble the room.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// StorySeekRoomシーンのセッション情報。
/// </summary>
public class StorySeekSession
{
    /// <summary>
    /// ビューの親。
    /// </summary>
    public GameObject ViewParent { get; set;}
    
    private StorySeekRoomDto _CurrentRoomDto;
    /// <summary>
    /// 現在のルーム情報
    /// </summary>
    public StorySeekRoomDto CurrentRoomDto { 
        get { return _CurrentRoomDto; }
        set {
            // Writes are ignored unless an event file name is set, so a fixed room built by the
            // Name setter cannot be replaced through this property.
            if (EventObjectInfoSqliteFileName != null) {
                _CurrentRoomDto = value;
            }
        }
    }

    private string _Name;
    /// <summary>
    /// ルームの名前。
    /// </summary>
    public string Name {
        get { return _Name; }
        set {
            // Reset also clears the event file name, so after a fixed-room name, CurrentRoomDto
            // stays closed to further writes.
            Reset();
            _Name = value;
            switch (_Name) {
            case "StorySeekShizuoRoom":
                _CurrentRoomDto = StorySeekShizuoRoom.Create();
                break;
            case "StorySeekKashiOffice":
                _CurrentRoomDto = StorySeekKashiOffice.Create();
                break;
            case "StorySeekOtakuLiving":
                _CurrentRoomDto = StorySeekOtakuLiving.Create();
                break;
            case "StorySeekOtakuRoom":
                _CurrentRoomDto = StorySeekOtakuRoom.Create();
                break;
            case "StorySeekShigaOffice":
                _CurrentRoomDto = StorySeekShigaOffice.Create();
                break;
            case "StorySeekShigaRoomLiving":
                _CurrentRoomDto = StorySeekShigaRoomLiving.Create();
                break;
            case "StorySeekKuronoRoom":
                _CurrentRoomDto = StorySeekKuronoRoom.Create();
                break;
            case "StorySeekYuikawaRoom":
                _CurrentRoomDto = StorySeekYuikawaRoom.Create();
                break;
            case "StorySeekShigaRoomKitchen":
                _CurrentRoomDto = StorySeekShigaRoomKitchen.Create();
                break;
            case "StorySeekShigaRoomStoreroom":
                _CurrentRoomDto = StorySeekShigaRoomStoreroom.Create();
                break;
            case "StorySeekHotelDesk":
                _CurrentRoomDto = StorySeekHotelDesk.Create();
                break;
            default:
                // Any name not listed above becomes the file name; a null name leaves the file
                // name null.
                EventObjectInfoSqliteFileName = value;
                break;
            }
        }
    }
    /// <summary>
    /// イベント時に利用するオブジェクト情報ファイル名
    /// </summary>
    public string EventObjectInfoSqliteFileName { get; set; }
    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        ViewParent = null;
        _Name = null;
        _CurrentRoomDto = null;
        EventObjectInfoSqliteFileName = null;
    }

}
