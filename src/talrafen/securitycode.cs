/*
 * Generates random verification codes drawn from a 35-symbol set using a cryptographic random
 * source.
 */
namespace talrafen
{
    using System;
    using System.Security.Cryptography;

    public class securitycode
    {
        /// <summary>
        /// Each character comes from 4 random bytes taken modulo 35. If a character repeats its
        /// predecessor, the whole code is regenerated, so adjacent characters always differ. A
        /// codeCount of zero or less returns "".
        /// </summary>
        public static string CreateRandomCode(int codeCount)
        {
            string str = "0,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,W,X,Y,Z";
            string[] strArray = str.Split(',');
            string code = "";
            int lastindex = -1;
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < codeCount; i++)
                {
                    random.GetBytes(buffer);
                    // For example, bytes decoding to 100 give 100 % 35 = 30, which is "U".
                    int index = (int) (BitConverter.ToUInt32(buffer, 0) % strArray.Length);
                    if (lastindex == index)
                    {
                        return CreateRandomCode(codeCount);
                    }
                    lastindex = index;
                    code = code + strArray[index];
                }
            }
            return code;
        }
    }
}
