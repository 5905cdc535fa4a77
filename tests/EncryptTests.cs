using System;
using Xunit;

// 登录与安装都用 DES 加密保存和核对密码
public class EncryptTests
{
    [Fact]
    public void Encrypt_decrypts_back_with_the_key_and_not_with_another()
    {
        string secret = talrafen.EncryptAndDecryption.Encrypt("管理员pass123", "nitc2026");
        Assert.NotEqual("管理员pass123", secret);
        Assert.Equal("管理员pass123", talrafen.EncryptAndDecryption.Decrypt(secret, "nitc2026"));
        string other;
        try { other = talrafen.EncryptAndDecryption.Decrypt(secret, "wrongkey"); }
        catch (System.Security.Cryptography.CryptographicException) { other = null; }
        Assert.NotEqual("管理员pass123", other);
    }
}
