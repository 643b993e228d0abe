/*
 * Encrypts and decrypts byte arrays, UTF-16 strings and files with a caller-supplied
 * SymmetricAlgorithm. Each public operation reads the algorithm field, throws CryptException if
 * none is set, and asks the algorithm for a fresh encryptor or decryptor. In-memory calls go
 * through TransformData, which writes the input through a CryptoStream into a MemoryStream. File
 * calls stream data in chunks instead. Decryption only reverses encryption when the algorithm
 * carries the same key and IV.
 */
using System;
using System.Security.Cryptography;
using System.IO;
namespace CryptLib {
public class CryptException : System.Exception {
public CryptException(string message) : base ("CryptException:" + message) {}
public CryptException() : base ("CryptException:") {} }
 
public class Crypt : IDisposable {
 SymmetricAlgorithm crypt_algorithm;
 
 /// <summary>
 /// Transforms the first src_size bytes of src. A size of zero throws CryptException before any
 /// stream is created.
 /// </summary>
 byte[] TransformData(ICryptoTransform transformer, byte[] src, int src_size) {
  if (src_size == 0)
   throw new CryptException("Empty data.");
  
  MemoryStream memory_stream = new MemoryStream();
  
  CryptoStream crypto_stream = new CryptoStream(memory_stream, transformer, CryptoStreamMode.Write);
  crypto_stream.Write(src, 0, src_size);
  
  // Closing the CryptoStream flushes the final block, including padding, into memory_stream.
  // Calling ToArray before this would lose that block; MemoryStream.ToArray still works after the
  // close.
  crypto_stream.Close();
  
  byte[] transformed_data = memory_stream.ToArray();
  memory_stream.Close();
  return transformed_data;
 }
 
 public Crypt(SymmetricAlgorithm ca) {
  crypt_algorithm = ca;
 }
 
 /// <summary>
 /// Leaves the algorithm null, so SetCryptAlgorithm must be called before any operation.
 /// </summary>
 public Crypt() {}
 
 /// <summary>
 /// Transforms are created at call time, so later calls use this algorithm's current key and IV.
 /// </summary>
 public void SetCryptAlgorithm(SymmetricAlgorithm ca) {
  crypt_algorithm = ca;
 }
 
 public byte[] EncryptData(byte[] src, int src_size) {
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  return TransformData(alg.CreateEncryptor(), src, src_size);
 }
 
 /// <summary>
 /// An empty array reaches TransformData with size 0 and throws there.
 /// </summary>
 public byte[] EncryptData(byte[] src) {
  int src_size = src.Length;
  
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  return TransformData(alg.CreateEncryptor(), src, src_size);
 }
 
 public byte[] DecryptData(byte[] src, int src_size) {
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  return TransformData(alg.CreateDecryptor(), src, src_size);
 }
 
 public byte[] DecryptData(byte[] src) {
  int src_size = src.Length;
  
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  return TransformData(alg.CreateDecryptor(), src, src_size);
 }
 
 // Strings travel as UTF-16 (Encoding.Unicode) both ways.
 public byte[] EncryptString(string src) {
  return EncryptData(System.Text.Encoding.Unicode.GetBytes(src));
 }
 
 /// <summary>
 /// The decrypted bytes are decoded as UTF-16, matching EncryptString.
 /// </summary>
 public string DecryptString(byte[] src) {
  return System.Text.Encoding.Unicode.GetString(DecryptData(src));
 }
 
 public void EncryptFile(string src_filename, string dst_filename) {
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  ICryptoTransform transformer = alg.CreateEncryptor();
  
  // Reads 1000 blocks at a time: with an InputBlockSize of 16, each read takes up to 16000 bytes.
  int block_size = transformer.InputBlockSize * 1000;
  
  FileStream input_stream = new FileStream(src_filename, FileMode.Open, FileAccess.Read);
  FileStream output_stream = null;
  // The finally closes both files, also when a create, read or write fails.
  try {
   output_stream = new FileStream(dst_filename, FileMode.Create, FileAccess.Write);
  
   CryptoStream crypt_stream = new CryptoStream(output_stream, transformer, CryptoStreamMode.Write);
  
   byte[] buffer = new byte[block_size];
   int bytes_read;
  
   bytes_read = input_stream.Read(buffer, 0, block_size);
   // An empty file skips the loop, but the close below still runs and emits the final block.
   if (bytes_read > 0) {
    do {
     crypt_stream.Write(buffer, 0, bytes_read);
    
     bytes_read = input_stream.Read(buffer, 0, block_size);
    } while (bytes_read > 0);
   }
   // Writes the final padded block and also closes output_stream, so the close in finally has no
   // further effect.
   crypt_stream.Close();
  } finally {
   if (output_stream != null) output_stream.Close();
   input_stream.Close();
  }
 }
 
 public void DecryptFile(string src_filename, string dst_filename) {
  SymmetricAlgorithm alg = crypt_algorithm;
  if (alg == null)
   throw new CryptException("No crypt algorithm specified.");
  
  ICryptoTransform transformer = alg.CreateDecryptor();
  
  int block_size = transformer.InputBlockSize * 1000;
  
  FileStream input_stream = new FileStream(src_filename, FileMode.Open, FileAccess.Read);
  FileStream output_stream = null;
  // The finally closes both files, also when a wrong key or corrupt data fails the padding check.
  try {
   output_stream = new FileStream(dst_filename, FileMode.Create, FileAccess.Write);
  
   // The arrangement is the reverse of EncryptFile: the CryptoStream wraps the input in read mode,
   // and padding is checked and stripped when the last block is read.
   CryptoStream crypt_stream = new CryptoStream(input_stream, transformer, CryptoStreamMode.Read);
  
   byte[] buffer = new byte[block_size];
   int bytes_read;
  
   bytes_read = crypt_stream.Read(buffer, 0, block_size);
   if (bytes_read > 0) {
    do {
     output_stream.Write(buffer, 0, bytes_read);
    
     bytes_read = crypt_stream.Read(buffer, 0, block_size);
    } while (bytes_read > 0);
   }
  } finally {
   if (output_stream != null) output_stream.Close();
   input_stream.Close();
  }
 }
 
 /// <summary>
 /// The body is empty, so disposing leaves the supplied algorithm to whoever created it.
 /// </summary>
 protected virtual void Dispose(bool disposing) {
 }
 
 public void Dispose() {
  Dispose(true);
  GC.SuppressFinalize(this);
 }
}}
