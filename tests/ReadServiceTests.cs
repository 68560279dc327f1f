extern alias ReadService;
using System;
using System.Net;
using Xunit;
using ReadSMS = ReadService::ReadService.Class.SMS.clsReadSMS;
using SMSPack = ReadService::ReadService.Class.SMS.clsSMSPack;

namespace Biometric.Tests
{
    [Collection("Services")]
    public class ReadServiceTests
    {
        [Theory]
        [InlineData("9876543210", "919876543210")]
        [InlineData("09876543210", "919876543210")]
        [InlineData("919876543210", "919876543210")]
        [InlineData("9876543210, 9123456780", "919876543210")]
        [InlineData("9876543210;9123456780", "919876543210")]
        [InlineData("98765 43210", null)]
        [InlineData("987654321", null)]
        [InlineData("00987654321", null)]
        [InlineData("98765abcde", null)]
        [InlineData("+919876543210", null)]
        public void MobileNumberIsReducedToTwelveDigitIndianForm(string stored, string expected)
        {
            Assert.Equal(expected, ReadSMS.getCorrectMobNo(stored));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(5)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(14)]
        public void ProviderAnswerCountsAsSentOnlyWithANumberAndAText(int providerId)
        {
            UseSmsGateway();
            SMSPack.setProviderId = providerId;
            SMSPack.setuserName = "school";
            SMSPack.setPwd = "token";
            SMSPack.setSenderId = "SCHOOL";
            SMSPack.setSID = "SCHOOL";

            Assert.True(SMSPack.isSMSServerReady());
            Assert.True(SMSPack.sendInstMessage("919876543210", "Test message " + providerId));
            Assert.False(SMSPack.sendInstMessage("", "Test message " + providerId));
        }

        // ReadService reaches the SMS gateway stand-in as its http_proxy (README's start command).
        internal static void UseSmsGateway()
        {
            string proxy = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SMS_GATEWAY_PORT") ?? "3128");
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }
    }
}
