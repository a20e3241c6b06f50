/*
 * Encrypts UTF-8 text with Rijndael (256-bit key, 256-bit block, CBC mode, PKCS7 padding) into
 * Base64, and reverses it. Subclasses supply the key and IV as strings through two abstract
 * properties. Each method first checks both properties for null, then uses their UTF-8 bytes
 * directly. Every call builds a fresh cipher and streams, so calls share nothing but those
 * properties.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using LitJson;

namespace protocol
{
  public abstract class crypt_AES_RJ256
  {
    /// <summary>
    /// The UTF-8 bytes of this string become the key. With KeySize 256 they must total exactly 32
    /// bytes, or creating the transform throws.
    /// </summary>
    protected abstract
    String
    prm_key {get;}

    /// <summary>
    /// The UTF-8 bytes of this string become the IV, which must also be 32 bytes to match the
    /// 256-bit block size.
    /// </summary>
    protected abstract
    String
    prm_iv  {get;}

    public

    String Encrypt(String prm_text_to_encrypt)
    {
      if (prm_key == null || prm_iv == null) throw new Exception("key not defined");

      String Source = prm_text_to_encrypt ;

      RijndaelManaged RijndaelCipher = new RijndaelManaged();
      RijndaelCipher.Padding = PaddingMode.PKCS7;
      RijndaelCipher.Mode    = CipherMode.CBC;
      RijndaelCipher.KeySize = 256;
      RijndaelCipher.BlockSize = 256;

      Byte[] EncryptedSource ;
      Byte[] MyRijKey = new byte[0];
      Byte[] MyRijIV  = new byte[0];
      Byte[] Source_2_Bytes ;

      MyRijKey  = System.Text.Encoding.UTF8.GetBytes(prm_key) ;
      MyRijIV   = System.Text.Encoding.UTF8.GetBytes(prm_iv) ;

      ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor( MyRijKey, MyRijIV );

      MemoryStream msEncrypt   = new MemoryStream();
      CryptoStream  csEncrypt   = new CryptoStream(msEncrypt, Encryptor, CryptoStreamMode.Write);

      Source_2_Bytes = System.Text.Encoding.UTF8.GetBytes(Source) ;

      csEncrypt.Write(Source_2_Bytes,0,Source_2_Bytes.Length) ;
      // Emits the final padded block, which would otherwise be missing from the output; for
      // example, 40 plaintext bytes become 64 ciphertext bytes.
      csEncrypt.FlushFinalBlock() ;

      csEncrypt.Dispose();
      csEncrypt = null;

      Encryptor.Dispose() ;

      EncryptedSource = msEncrypt.ToArray();

      msEncrypt.Dispose();

      return Convert.ToBase64String(EncryptedSource);
    }

    public
    String Decrypt(String prm_text_to_decrypt)
    {
      if (prm_key == null || prm_iv == null) throw new Exception("key not defined");

      String Source = prm_text_to_decrypt;

      RijndaelManaged RijndaelCipher = new RijndaelManaged();
      RijndaelCipher.Padding = PaddingMode.PKCS7;
      RijndaelCipher.Mode    = CipherMode.CBC;
      RijndaelCipher.KeySize = 256;
      RijndaelCipher.BlockSize = 256;


      Byte[] MyRijKey = new byte[0];
      Byte[] MyRijIV  = new byte[0];

      Byte[] DecryptedBytes ;
      Byte[] DecryptedSource ;

      MyRijKey  = System.Text.Encoding.UTF8.GetBytes(prm_key) ;
      MyRijIV   = System.Text.Encoding.UTF8.GetBytes(prm_iv) ;

      ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor( MyRijKey, MyRijIV );

      // Throws FormatException when the input is not valid Base64.
      DecryptedBytes = Convert.FromBase64String(Source);
      Source = null;

      // 復号後のバイト配列を得る
      DecryptedSource = new Byte[DecryptedBytes.Length];

      MemoryStream msDecrypt = new MemoryStream(DecryptedBytes);
      CryptoStream csDecrypt = new CryptoStream(msDecrypt, Decryptor, CryptoStreamMode.Read);

      // Plaintext is never longer than its ciphertext, so this buffer always fits; the loop keeps
      // reading until Read returns 0, adding up the bytes written.
      int DecryptedLength = 0;
      int ReadCount;
      while ((ReadCount = csDecrypt.Read(DecryptedSource, DecryptedLength, DecryptedSource.Length - DecryptedLength)) > 0)
      {
        DecryptedLength += ReadCount;
      }

      csDecrypt.Dispose();
      csDecrypt = null;

      msDecrypt.Dispose();
      msDecrypt = null;
      // Only the bytes actually read are decoded, so the unused tail of the buffer is dropped.
      return System.Text.Encoding.UTF8.GetString(DecryptedSource, 0, DecryptedLength);
    }
  }
}
