using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Decrypts the query value "q" (made by EncryptReqUrl from "name=value&amp;…") into the action's parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class EncryptedActionParameterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string q = filterContext.HttpContext.Request.QueryString["q"];
            // The attribute stands on many pieces of the controller, and each copy runs with the same
            // context: the first one decrypts, the others find it done.
            if (!string.IsNullOrWhiteSpace(q) && !filterContext.HttpContext.Items.Contains(filterContext))
            {
                // This is keyed by this action's context, so a child action in the same request
                // still decrypts its own q.
                filterContext.HttpContext.Items[filterContext] = true;
                string decrypted = EncDecExtensions.DecryptReqUrl(q);
                foreach (string pair in decrypted.Split('&'))
                {
                    // This splits at the first '=' only, so "a=b=c" gives the name "a" and the
                    // value "b=c". A pair with no '=' is skipped.
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    // Parameter names match case-sensitively, and names the action does not have
                    // are ignored.
                    ParameterDescriptor parameter = filterContext.ActionDescriptor.GetParameters().FirstOrDefault(p => p.ParameterName == kv[0]);
                    if (kv.Length == 2 && parameter != null)
                    {
                        Type type = parameter.ParameterType;
                        // The value is URL-decoded once more, so '+' becomes a space.
                        string value = HttpUtility.UrlDecode(kv[1]);
                        // Nullable types convert to their underlying type, so "5" becomes 5 for an
                        // int? parameter. An empty value for a non-string type throws.
                        filterContext.ActionParameters[kv[0]] = type == typeof(string) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type);
                    }
                }
            }
            base.OnActionExecuting(filterContext);
        }
    }

    /// <summary>
    /// Encrypts a query string into the single "q" value that EncryptedActionParameterAttribute reads; the key is the
    /// appSetting EncryptionKey.
    /// </summary>
    public static class EncDecExtensions
    {
        /// <summary>
        /// SHA-256 always gives 32 bytes, so a setting of any length yields an AES-256 key.
        /// </summary>
        private static byte[] Key()
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"] + ""));
            }
        }

        public static string EncryptReqUrl(this string args)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                // Each call gets a fresh IV, so equal inputs give different tokens.
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    // The token is the 16-byte IV followed by the ciphertext, which is the layout
                    // DecryptReqUrl expects.
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(args + "");
                        cs.Write(data, 0, data.Length);
                    }
                    // The stream is read only after cs is disposed, because disposing flushes the
                    // final padded block.
                    return HttpServerUtility.UrlTokenEncode(ms.ToArray());
                }
            }
        }

        public static string DecryptReqUrl(this string q)
        {
            byte[] data = HttpServerUtility.UrlTokenDecode(q);
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (var ms = new MemoryStream(data, 16, data.Length - 16))
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
