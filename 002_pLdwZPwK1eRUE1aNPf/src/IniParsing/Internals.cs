/*
 * Clears the asymmetric algorithm object that GetStateValue returns for Handle, but only when
 * Handle exists and exposes an RSA provider.
 */
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf {
	internal sealed partial class LicenseCore {
		internal sealed partial class CipherTransform {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void Wipe() {
				// When Handle is null or GetRsaProvider returns null, Wipe does nothing.
				if (Handle != null && Handle.GetRsaProvider() != null) {
					((AsymmetricAlgorithm)GetStateValue(Handle)).Clear();
				}
			}
		}
	}
}
