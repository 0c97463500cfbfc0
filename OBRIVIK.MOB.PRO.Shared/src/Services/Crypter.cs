using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OBRIVIK.MOB.PRO.Shared.Services
{

	/// <summary>
	/// Uses AES in CBC mode with PKCS7 padding. Each call chooses the facade or the service key/IV
	/// pair, so a value must be decrypted with the same isFacade flag it was encrypted with.
	/// </summary>
	public class Crypter : ICrypter, IDisposable
	{
        #region private
		AesManaged aes;

		IConfigurationService ConfigurationService => 
			App.Instance.ServiceLocator.Get<IConfigurationService>();
        #endregion
		#region void DefineAes(bool isFacade)
		/// <summary>
		/// Define los datos en AES para el cifrado y descifrado
		/// </summary>
		/// <param name="isFacade">Indica si es una petición a Facade</param>
		void DefineAes(bool isFacade)
		{
			// Obtener las llaves correspondientes de acuerdo al origen de la petición
			var keyString = isFacade ? ConfigurationService.FacadeKey : ConfigurationService.ServiceKey;
			var ivString = isFacade ? ConfigurationService.FacadeIV : ConfigurationService.ServiceIV;

			// Convertir los strings de llave y vector a array de bytes
			var key = Convert.FromBase64String(keyString);
			// Both strings must be valid Base64 or FormatException is thrown. The IV must decode
			// to 16 bytes. Assigning Key after KeySize resets the size to the decoded key's
			// length.
			var iv = Convert.FromBase64String(ivString);

			// Inicializar objeto de cifrado y descifrado 
			aes = new AesManaged
			{
				Mode = CipherMode.CBC,
				Padding = PaddingMode.PKCS7,
				KeySize = 128,
				Key = key,
				IV = iv
			};
		}
		#endregion

        #region string Encrypt<T>(T obj, bool isFacade)
        /// <summary>
        /// Cifra un string
        /// </summary>
        /// <returns>String cifrado en AES</returns>
        /// <param name="obj">Objeto a cifrar, se conviernte a cadena para cifrar</param>
        /// <param name="isFacade">Indica si es una petición a Facade</param>
        public string Encrypt<T>(T obj, bool isFacade)
		{
			// Definir los datos del cifrado 
			DefineAes(isFacade);

			using (var ms = new MemoryStream())
			using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
			{
				// Obtener el string del objeto a cifrar y convertirlo a bytes de acuerdo con la codificación UTF8
				var text = obj.ToString();
				// The plaintext is whatever ToString returns. A null obj throws here.
				byte[] textBytes = Encoding.UTF8.GetBytes(text);

				// Cifrar cadena y escribir en el memory stream
				cs.Write(textBytes, 0, textBytes.Length);

				// Finalizar cifrado CryptoStream y convertir a base64
				cs.Close();
				// Close must come before ToArray. Closing writes the final padded block, and
				// reading earlier would drop it.
				return Convert.ToBase64String(ms.ToArray());
			}
		}
        #endregion

        #region  string Decrypt(string obj, bool isFacade = false)

        public string Decrypt(string obj, bool isFacade = false)
		{
			// Any failure returns an empty string: bad Base64, a wrong key, or bad padding.
			// Callers cannot tell this apart from an empty plaintext.
			try
			{
				// Definir los datos del cifrado 
				DefineAes(isFacade);

				// Convertir el string de base64 a byte array cifrado
				var encryptedObj = Convert.FromBase64String(obj);

                using (var ms = new MemoryStream())
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    // Descifrar el byte array con el algoritmo AES
                    cs.Write(encryptedObj, 0, encryptedObj.Length);

                    // Cerrar el CryptoStream
                    cs.Close();

                    // Convertir el MemoryStream a string aplicando encoding UTF8
                    return Encoding.UTF8.GetString(ms.ToArray());
                }


			}
			catch
			{
				return string.Empty;
			}
		}
        #endregion

		public void Dispose()
        {
			// Null when neither Encrypt nor Decrypt was ever called.
			aes?.Dispose();
        }
    }
}
