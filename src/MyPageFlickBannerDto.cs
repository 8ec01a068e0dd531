/*
 * Plain data for one sideways-flicked banner: its transform, its image file name, and its transit
 * type and target.
 */
using UnityEngine;
using System.Security.Cryptography;

//マイページ横移動バナーデータ
public class MyPageFlickBannerDto
{
    public Transform BannerTransform { get; set; }

    public string FileName{ get; set; }

    public TransitType TransitType{ get; set; }

    public string TransitToward{ get; set; }
}
