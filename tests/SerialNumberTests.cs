/*
 * 011 Cyroto.Machine.SerialNumber: the machine code and activation code rules as they stand.
 * No activation code is written down here: the tests compare the rules' results with each other.
 */
using Cyroto.Machine.SerialNumber;
using Xunit;

namespace Cyroto.Tests
{
    public class SerialNumberTests
    {
        [Fact]
        public void MachineCodeIsEightDigitsBoundToTheAppKey()
        {
            string code = SerialNumber.GetMachineCode("GCZL");

            Assert.Matches("^[0-9]{8}$", code);
            Assert.Equal(code, SerialNumber.GetMachineCode("GCZL"));
            Assert.NotEqual(code, SerialNumber.GetMachineCode("OTHER-APP"));
        }

        [Fact]
        public void MachineCodeIncrementIsAddedToTheCode()
        {
            long code = long.Parse(SerialNumber.GetMachineCode("GCZL", true, false, false, 0));

            Assert.Equal((code + 7).ToString(), SerialNumber.GetMachineCode("GCZL", true, false, false, 7));
        }

        [Fact]
        public void ActivationCodesPadShortMachineCodesAndDifferFromThem()
        {
            Assert.Equal(SerialNumber.GetActiveCode("12340000"), SerialNumber.GetActiveCode("1234"));
            Assert.Equal(SerialNumber.GetNewActiveCode("12340000"), SerialNumber.GetNewActiveCode("1234"));
            Assert.NotEqual("12345678", SerialNumber.GetActiveCode("12345678"));
            Assert.NotEqual(SerialNumber.GetNewActiveCode("12345678"), SerialNumber.GetPlatActiveCode("12345678"));
        }
    }
}
