namespace LANNEZO.Core
{
	/// <summary>
	/// One server command: Name (which may carry its own query string) under Directory. Params are
	/// none unless overridden; requests are POST and encoded with VFEncryptType.Cryption unless
	/// overridden.
	/// </summary>
	public abstract class AbstractVFCgi : IVFCgi
	{
		protected abstract IVFDirectory Directory { get; }

		public abstract string Name { get; }

		public virtual VFJsonDictionary Params {
			get { return null; }
		}

		public virtual IVFEncryptType EncryptType {
			get { return VFEncryptType.Cryption; }
		}

		public virtual bool IsPost {
			get { return true; }
		}

		public string Url {
			get { return Directory.GetPath(Name); }
		}

		public string UrlWithParams {
			get { return VFStringUtil.ConcatCgiParams(Url, Params); }
		}
	}
}
