/*
 * Defines a scene whose DAO, DAO list, BGM, panels and init and destroy actions come either from a
 * single DAO or from a scene JSON dictionary. The JSON constructor reads each optional key through
 * VFJsonAnalyzer and fills the matching field. Absent keys leave their fields null, and the
 * overrides return the fields unchanged. Init and Destroy run the converted actions when present
 * and do nothing otherwise.
 */
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// VFExternalSceneクラス
    /// </summary>
    /// <remarks>
    /// 使い方
    /// 
    /// 本クラスは以下２つ目的で使用されます。
    /// １．このクラスを継承してDIしても良い
    /// ２．エディターを使わずJsonファイルからより直感的にInitを実装する
    /// 
    /// ※注意　アクションタグの入力が複雑化する場合はエディタの使用を進めます。
    /// </remarks>
    public class VFExternalScene : AbstractVFScene
    {
        private IVFDao _Dao;
        private IList<IVFDao> _DaoList;
        private IVFResourceBGM _BGM;
        private IList<IVFPanelBuilder> _PanelList;
        private System.Action _Init;
        private System.Action _Destroy;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFExternalScene(IVFDao dao)
        {
            // Only the DAO is set; the DAO list, BGM, panels and both actions stay null.
            _Dao = dao;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFExternalScene(VFJsonDictionary sceneJsonDic)
        {
            SceneJsonDic = sceneJsonDic;
        }

        protected override IVFDao Dao
        {
            get { return _Dao; }
        }
        protected override IList<IVFDao> DaoList
        {
            get { return _DaoList; }
        }

        /// <summary>
        /// BGMを取得
        /// </summary>
        public override IVFResourceBGM BGM
        {
            get { return _BGM; }
        }

        /// <summary>
        /// パネルリストの取得
        /// </summary>
        public override IList<IVFPanelBuilder> PanelList
        {
            get { return _PanelList; }
        }

        // シーンのJSON情報を、辞書型の変数に取り込む
        // 各フィールドは、シーン登録時に取得できる
        private VFJsonDictionary SceneJsonDic
        {
            // Each key is converted on its own, so a scene JSON may supply any subset of keys; the
            // init and destroy arrays become delegates once, here, and only their Process method
            // is stored for later calls.
            set
            {
                if (value.ContainsKey(VFExternalSceneKey.dao))
                {
                    _Dao = VFJsonAnalyzer.ConvertDao(value.GetJsonDic(VFExternalSceneKey.dao));
                }
                if (value.ContainsKey(VFExternalSceneKey.dao_list))
                {
                    _DaoList = VFJsonAnalyzer.ConvertDaoList(value.GetJsonArray(VFExternalSceneKey.dao_list));
                }
                if (value.ContainsKey(VFExternalSceneKey.bgm))
                {
                    _BGM = VFJsonAnalyzer.ConvertBGM(value.GetJsonDic(VFExternalSceneKey.bgm));
                }
                if (value.ContainsKey(VFExternalSceneKey.panel_list))
                {
                    _PanelList = VFJsonAnalyzer.ConvertPanelList(value.GetJsonArray(VFExternalSceneKey.panel_list));
                }
                if (value.ContainsKey(VFExternalSceneKey.init))
                {
                    _Init = VFJsonAnalyzer.ConvertDelegate(value.GetJsonArray(VFExternalSceneKey.init)).Process;
                }
                if (value.ContainsKey(VFExternalSceneKey.destroy))
                {
                    _Destroy = VFJsonAnalyzer.ConvertDelegate(value.GetJsonArray(VFExternalSceneKey.destroy)).Process;
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void Init()
        {
            // With no init key in the JSON, or when the DAO constructor was used, Init does
            // nothing; Destroy below behaves the same way.
            if (_Init == null)
            {
                return;
            }
            _Init();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Destroy()
        {
            if (_Destroy == null)
            {
                return;
            }
            _Destroy();
        }
    }
}
