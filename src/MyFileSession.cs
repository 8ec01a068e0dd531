/*
 * Holds the stored current file and a flag marking a requested update.
 */
using UnityEngine;
using System.Security.Cryptography;

public class MyFileSession
{
    public MyFileThumbNailDto CurrentMyFileThumbNailDto{ get; set; }

	public bool isUpdateRequest{ get; set; }
}
