/*
 * Site-wide settings read through one interface: start scene, environment, debug and per-frame
 * logging, sound switches, screen fitting and base size, navigation bar, default font and label
 * magnification, button colors, language, connect timeout and encryption, download unzip types,
 * and a JSON key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFSiteConfig
    {
        IVFScene StartScene { get; }
        VFEnvironment Environment { get; }
        bool IsDebug { get; }
        int? LogPerFrame { get; }
        bool CanBgmPlay { get; }
        bool CanSePlay { get; }
        IVFDisplayFitType Scale { get; }
        int BaseHeight { get; }
        int BaseWidth { get; }
        VFNavigationBarVisiblity NavigationBarStatus { get;}
        IVFResourceFont DefaultFont { get; }
        int LabelMagnification { get; }
        /// <summary>
        /// Each button color is nullable, so an implementation may return null for any of the four
        /// states.
        /// </summary>
        Color? ButtonNormalColor { get; }
        Color? ButtonHoverColor { get; }
        Color? ButtonPressedColor { get; }
        Color? ButtonDisabledColor { get; }
        IVFLanguage Language { get; }
        int ConnectTimeout { get; }

        IVFEncryptType ConnectEncryptType { get; }

        IList<IVFUnzipType> DownloadUnzipTypeList { get; }

        string JsonKey { get; }
    }
}
