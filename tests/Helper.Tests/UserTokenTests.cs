using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Helper.Mobile;
using Helper.Mobile.Data;
using Helper.Mobile.User;
using Xunit;

namespace Helper.Tests
{
    public class UserTokenTests
    {
        public UserTokenTests() => TestDevice.Fresh();

        [Fact]
        public void LoginKeepsTheTokenEncryptedAndTheNextStartReadsItBack()
        {
            const string phone = "13800138000";
            var started = new BlockingCollection<string>();
            Database.CheckAndInitialize(started.Add);   // as the app's start-up does before login
            Assert.True(started.TryTake(out _, 10000));
            var results = new BlockingCollection<Response>();
            UserToken.GetLoginCheckCode(phone, results.Add);
            Assert.True(results.TryTake(out var sent, 10000));
            Assert.True(sent.IsSuccess, sent.ErrorMessage);
            var sms = File.ReadAllLines(Path.Combine(TestDevice.Server.DataDir, "outbox.txt")).Last();
            UserToken.Login(phone, Regex.Match(sms, @"验证码是(\d+)").Groups[1].Value, sent.ResponseText.ToGuid(), results.Add);
            Assert.True(results.TryTake(out var login, 10000));
            Assert.True(login.IsSuccess, login.ErrorMessage);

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
