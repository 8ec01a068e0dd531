using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// Base of every screen. A scene overrides only what it has; Dao and DaoList are read once per
	/// move, through InitialDao and AdditionalDaoList.
	/// </summary>
	public abstract class AbstractVFScene : IVFScene
	{
		private bool _IsBackKeyEnabled = true;

		public virtual string Name
		{
			get { return GetType().Name; }
		}

		public virtual string CameraName
		{
			get { return null; }
		}

		protected virtual IVFDao Dao
		{
			get { return null; }
		}

		protected virtual IList<IVFDao> DaoList
		{
			get { return null; }
		}

		public IVFDao InitialDao
		{
			get { return Dao; }
		}

		/// <summary>
		/// Reads DaoList once into a list that AddDaoList can still grow while the DAOs run.
		/// </summary>
		public IList<IVFDao> AdditionalDaoList
		{
			get
			{
				_AdditionalDaoList = new List<IVFDao>(DaoList ?? new List<IVFDao>());
				return _AdditionalDaoList;
			}
		}
		private List<IVFDao> _AdditionalDaoList = new List<IVFDao>();

		/// <summary>
		/// Queues one more DAO to run after the scene's others, e.g. from a DAO's callback.
		/// </summary>
		protected void AddDaoList(IVFDao dao)
		{
			_AdditionalDaoList.Add(dao);
		}

		public virtual IVFResourceBGM BGM
		{
			get { return null; }
		}

		public virtual IList<IVFPanelBuilder> PanelList
		{
			get { return null; }
		}

		/// <summary>
		/// True when the scene starts; popups switch it off through VFSceneManager.IsBackKeyEnabled.
		/// </summary>
		public virtual bool IsBackKeyEnabled
		{
			get { return _IsBackKeyEnabled; }
			set { _IsBackKeyEnabled = value; }
		}

		public void Move()
		{
			VFSceneManager.Move(this);
		}

		public virtual void Init()
		{
		}

		public virtual void Destroy()
		{
		}
	}
}
