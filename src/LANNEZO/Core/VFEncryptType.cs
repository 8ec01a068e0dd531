using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// None leaves values as they are. Cryption hands on to the site's
	/// VFSettingManager.Config.ConnectEncryptType, read at each call.
	/// </summary>
	public class VFEncryptType : IVFEncryptType
	{
		public static readonly IVFEncryptType None = new VFEncryptType(target => target, target => target);
		public static readonly IVFEncryptType Cryption = new VFEncryptType(
			target => VFSettingManager.Config.ConnectEncryptType.Encrypt(target),
			target => VFSettingManager.Config.ConnectEncryptType.Decrypt(target));

		private readonly Func<string, string> _Encrypt;
		private readonly Func<string, string> _Decrypt;

		protected VFEncryptType(Func<string, string> encrypt, Func<string, string> decrypt)
		{
			_Encrypt = encrypt;
			_Decrypt = decrypt;
		}

		public string Encrypt(string target)
		{
			return _Encrypt(target);
		}

		public string Decrypt(string target)
		{
			return _Decrypt(target);
		}
	}
}
