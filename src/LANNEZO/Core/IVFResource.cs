/*
 * File resource contract covering its local locations (Path, PathWithExtention, WWWPath), its
 * remote Url, its bytes, whether it exists, and copying and deleting it. Several interfaces here
 * extend it with typed loaders for asset bundles, atlases, textures, fonts, animations, audio, LWF
 * and movies. CanSave and Save take the same byte array, so a caller can test bytes with CanSave
 * before writing them with Save.
 */
using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFResource
    {
        /// <summary>ファイル名</summary>
        string FileName { get; }

        bool IsDownload { get; }

        /// <summary>アセットバンドルかどうか</summary>
        bool IsAssetBundle { get; }

        /// <summary>保存先のパス</summary>
        string Path { get; }

        /// <summary>拡張子付きの保存先のパス</summary>
        string PathWithExtention { get; }

        /// <summary>WWW で読み込む時のパス</summary>
        string WWWPath { get; }

        /// <summary>Web上のパス</summary>
        string Url { get; }

        /// <summary>アセットバンドル</summary>
        IVFAssetBundle AssetBundle { get; }

        /// <summary>ファイルのバイナリ</summary>
        byte[] Bytes { get; }

        /// <summary>ファイルが存在するかどうか</summary>
        bool IsExist { get; }

        /// <summary>ファイルをコピーする</summary>
        /// <param name="target">コピー先</param>
        void Copy(IVFResource target);

        /// <summary>ファイルの削除をする</summary>
        void Delete();

        bool CanSave(byte[] bytes);
        void Save(byte[] bytes);
    }
}
