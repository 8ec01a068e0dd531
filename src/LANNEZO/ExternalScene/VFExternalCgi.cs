/*
 * Describes one CGI endpoint for HTTP access by its name, a server directory and a parameter
 * dictionary, and exposes them through the AbstractVFCgi overrides.
 */
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// HTTPコネクト用のCGIクラス
    /// </summary>
    public class VFExternalCgi : AbstractVFCgi
    {
        private IVFDirectory _Directory;
        private string _Name;
        private VFJsonDictionary _Params;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFExternalCgi(string name, IVFServerDirectory serverDir, VFJsonDictionary paramDic)
        {
            // Name and directory are required, and a null for either throws
            // VFArgumentNullException; a null parameter dictionary is replaced with an empty one,
            // so Params never returns null.
            if (name == null)
            {
                throw new VFArgumentNullException("name");
            }
            if (serverDir == null)
            {
                throw new VFArgumentNullException("serverDir");
            }
            _Name = name;
            _Directory = serverDir;
            _Params = paramDic ?? new VFJsonDictionary();
        }

        /// <summary>
        /// 接続先ディレクトリの取得
        /// </summary>
        protected override IVFDirectory Directory
        {
            get { return _Directory; }
        }

        /// <summary>
        /// CGIのNamespaceを含んだ名前を取得
        /// </summary>
        public override string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// パラメータ辞書を取得
        /// </summary>
        public override VFJsonDictionary Params
        {
            get { return _Params; }
        }
    }
}
