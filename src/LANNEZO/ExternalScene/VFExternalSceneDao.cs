/*
 * Two HTTP DAOs that fetch through a supplied CGI and pass the received JSON through unchanged,
 * one for array results and one for dictionary results. Both reject a null CGI with
 * VFArgumentNullException and hand the callback to their base class.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// HTTPコネクト用の配列型のDAOクラス
    /// </summary>
    public class VFExternalSceneArrayDao : AbstractVFHttpConnectArrayDao<VFJsonArray>
    {
        private IVFCgi _Cgi;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFExternalSceneArrayDao(IVFCgi cgi, Action<VFJsonArray> callback = null) : base(callback)
        {
            // The array DAO's callback defaults to null, while the dictionary DAO below requires a
            // callback argument, which may still be null.
            if (cgi == null)
            {
                throw new VFArgumentNullException("cgi");
            }
            _Cgi = cgi;
        }

        /// <summary>
        /// HTTPコネクト用のCGIオブジェクトを取得
        /// </summary>
        protected override IVFCgi Cgi
        {
            get { return _Cgi; }
        }

        /// <summary>
        /// Jsonから配列型のGET結果を取得
        /// </summary>
        protected override VFJsonArray GetResult(VFJsonArray json)
        {
            // GetResult applies no conversion, so the result is the raw VFJsonArray;
            // VFExternalSceneDicDao does the same with VFJsonDictionary.
            return json;
        }
    }

    /// <summary>
    /// HTTPコネクト用の辞書型のDAOクラス
    /// </summary>
    public class VFExternalSceneDicDao : AbstractVFHttpConnectDicDao<VFJsonDictionary>
    {
        private IVFCgi _Cgi;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFExternalSceneDicDao(IVFCgi cgi, Action<VFJsonDictionary> callback) : base(callback)
        {
            if (cgi == null)
            {
                throw new VFArgumentNullException("cgi");
            }
            _Cgi = cgi;
        }

        /// <summary>
        /// HTTPコネクト用のCGIオブジェクトを取得
        /// </summary>
        protected override IVFCgi Cgi
        {
            get { return _Cgi; }
        }

        /// <summary>
        /// Jsonから辞書型のGET結果を取得
        /// </summary>
        protected override VFJsonDictionary GetResult(VFJsonDictionary json)
        {
            return json;
        }
    }
}
