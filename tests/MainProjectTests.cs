/*
 * Signs in as user 1001 with OnLineLogin and checks that the login fills the static UserLoginModel
 * fields and AttratiItem.scaleType from the back end's reply.
 */
using MainProject;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using Xunit;

namespace Tests
{
    public class MainProjectTests
    {
        [Fact]
        public void LoginFillsTheSignedInUserFromTheBackEnd()
        {
            RunFolder.Enter();
            Assert.True(new OnLineLogin().Login("1001", "123456"));
            Assert.Equal("9001", UserLoginModel.PRODUCT_STORE_ID);
            Assert.Equal("张三", UserLoginModel.NAME);
            Assert.Equal("1", UserLoginModel.SCALE_ID);
            Assert.Equal("SG", AttratiItem.scaleType);
        }
    }
}
