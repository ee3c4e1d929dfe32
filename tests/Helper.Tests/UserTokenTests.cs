using System;
using System.IO;
using Helper.Mobile;
using Helper.Mobile.User;
using Xunit;

namespace Helper.Tests
{
    public class UserTokenTests
    {
        public UserTokenTests() => TestDevice.NewDevice();

        [Fact]
        public void LoginKeepsTheTokenEncryptedAndTheNextStartReadsItBack()
        {
            const string phone = "13800138000";
            TestDevice.SignIn(phone);

            var token = UserToken.CurrentToken;
            Assert.True(token.IsValid);
            Assert.Equal(phone, token.Phone);
            var text = File.ReadAllText(Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "r.k"));
            Assert.DoesNotContain(phone, text);
            Assert.DoesNotContain(token.Token, text);

            TestDevice.Restart();
            Assert.NotSame(token, UserToken.CurrentToken);
            Assert.Equal(token.Token, UserToken.CurrentToken.Token);
            Assert.Equal(token.Id, UserToken.CurrentToken.Id);
            Assert.Equal(phone, UserToken.CurrentToken.Phone);
        }
    }
}
