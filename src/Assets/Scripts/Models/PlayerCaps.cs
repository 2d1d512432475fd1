/*
 * Stores the player's caps in PlayerPrefs under FinInfo as the AES-encrypted decimal text of their
 * square, and reads them back by decrypting and taking the square root. With no FinInfo entry,
 * GetCaps takes the old PlayerCaps int key, or 0 if that is absent, and writes it in the new form
 * before returning it.
 */
using System;
using Assets.Scripts.WorkWithFiles;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class PlayerCaps : MonoBehaviour
    {
        public static void WriteCaps(Int64 caps)
        {
            // Example: 12 caps are stored as the text 144, and GetCaps returns (int)Math.Sqrt(144)
            // = 12.
            Int64 cCaps = (caps*caps);

            string str = cCaps.ToString();

            string enc = AES.Encrypt(str, "<AES_KEY>");

            PlayerPrefs.SetString("FinInfo", enc);
        }

        public static int GetCaps()
        {
            if (PlayerPrefs.HasKey("FinInfo"))
            {
                string encInfo = PlayerPrefs.GetString("FinInfo");

                string dec = AES.Decrypt(encInfo, "");

                Int64 info = Convert.ToInt64(dec);

                // Math.Sqrt works in double precision and the result is truncated to int.
                int infoInt = (int)Math.Sqrt(info);

                return infoInt;
            }
            else
            {
                int caps = 0;
                if (PlayerPrefs.HasKey("PlayerCaps"))
                {
                    caps = PlayerPrefs.GetInt("PlayerCaps");
                }

                WriteCaps(caps);
                return caps;
            }
        }
    }
}
