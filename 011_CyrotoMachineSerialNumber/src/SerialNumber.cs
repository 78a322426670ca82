/*
 * Derives an eight-digit numeric machine code from hardware text and an optional application key,
 * and derives activation codes from such a code. The GetMachineCode overloads gather the selected
 * hardware strings and join them. They hash the result with SHA-512, sum the hash bytes, add 999,
 * pad the sum on the right with zeros to eight digits and add an increment. GetActiveCode maps
 * each character through fixed arithmetic, GetNewActiveCode rehashes the code with the same
 * sum-and-pad scheme, and GetPlatActiveCode hashes that result again with a fixed suffix. Most
 * failures return fixed fallback strings instead of throwing, and the only shared state is the
 * static WMI class object used for the processor query.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Management;

namespace Cyroto.Machine.SerialNumber
{
    public class SerialNumber
    {
        /// <summary>
        /// Queries the WMI Win32_Processor class and returns the ProcessorId of the first instance
        /// only. With no instances it returns null, and any exception, for example from a null
        /// property value, falls back to GetComputerName.
        /// </summary>
        public static string GetCPUSerialNumber()
        {
            try
            {
                // Stores the query object in the static field, replacing whatever an earlier call
                // left there.
                ms = new ManagementClass();
                ms.Path = new System.Management.ManagementPath("Win32_Processor");
                ManagementObjectCollection moc1 = ms.GetInstances();
                string strCpuID = null;
                foreach(ManagementObject mo in moc1){
                    strCpuID = mo.Properties["ProcessorId"].Value.ToString();
                    break;

                }
                return strCpuID;
                }
            catch
            {
                return GetComputerName();
            }




        }

        public static string GetDiskSerialNumber()
        {
            return "";
        }

        public static string GetNetWorkMAC()
        {
            return "";
        }

        public static string GetComputerName()
        {
            return "";
        }

        /// <summary>
        /// 获取机器码。该机器码亦是序列号。
        /// </summary>
        /// <returns>返回8位机器码</returns>
        public static string GetMachineCode()
        {
            // Uses only the processor ID, with no key and no increment, so it matches
            // GetMachineCode with an empty or null AppKey.
            return GetMachineCode(true, false, false, 0);
        }

        /// <summary>
        /// 获取与AppKey绑定的机器码。该机器码亦是序列号。
        /// </summary>
        /// <param name="AppKey">与硬件信息一同参与计算的软件相关信息</param>
        /// <returns>返回8位机器码</returns>
        public static string GetMachineCode(string AppKey)
        {
            // The key is placed ahead of the hardware text, so different keys on one machine give
            // different codes.
            return GetMachineCode(AppKey, true, false, false, 0);
        }


        /// <summary>
        /// 获取机器码。该机器码亦是序列号。
        /// </summary>
        /// <param name="AppKey">只要产品名称一致，机器码即可一致。客户端软件和生成机器码的软件一致。
        /// SDK既可以设置机器码只和本机硬件绑定（AppKey不设置或者设置为空，或者设置为null均可）
        /// 也可以设置硬件绑定的同时，还和软件需求绑定（AppKey设置为软件相关信息）</param>
        /// <param name="HaveUPU">是否使用CPU序列号</param>
        /// <param name="HaveMac">是否使用网卡Mac地址</param>
        /// <param name="HaveDisk">是否使用硬盘序列号</param>
        /// <param name="RadomNum">机器码增量，按照该数字自动累加。  
        /// 每次为机器授权之后，再次授权时修改机器码。只服务端需要这么做，一定要用数字增量方式</param>
        public static string GetMachineCode(string AppKey, bool HaveUPU, bool HaveMac, bool HaveDisk, int RadomNum)
        {
            try
            {
                String MachineCodeString = "";
                if (HaveUPU)
                {
                    MachineCodeString = GetCPUSerialNumber();
                }

                String DiskNum = "";
                if (HaveDisk)
                {
                    DiskNum = GetDiskSerialNumber();
                }

                String Mac = "";
                if (HaveMac)
                {
                    Mac = GetNetWorkMAC();
                }

                // A null AppKey, or a null CPU ID from GetCPUSerialNumber, concatenates as empty
                // text.
                String FullStr = AppKey + MachineCodeString + DiskNum + Mac;
                SHA512 sha = new SHA512Managed();
                byte[] result = sha.ComputeHash(Encoding.UTF8.GetBytes(FullStr));
                Int64 t = 0;
                // Sums the 64 hash bytes, each 0 to 255, so t lies between 0 and 16320 before the
                // 999 is added.
                for (int i = 0; i < result.Length; i++)
                {
                    int iTemp = result[i];
                    t += iTemp;
                }
                t += 999;
                FullStr = t.ToString();
                // After adding 999, t has three to five digits, so zeros are appended until there
                // are eight, and the Substring keeps all of them. For example, a byte sum of 8000
                // gives 8999 and then "89990000".
                while (FullStr.Length < 8)
                {
                    FullStr += "0";
                }

                FullStr = FullStr.Substring(0, 8);
                // The increment is added to the padded number, so a RadomNum of 1 turns 89990000
                // into 89990001.
                int iRadomNum = int.Parse(FullStr);
                iRadomNum += RadomNum;
                String abc = iRadomNum.ToString();
                // Only a sum shorter than eight characters gets zeros appended here, such as one
                // made small or negative by a negative increment.
                while (abc.Length < 8)
                {
                    abc += "0";
                }
                return abc;
            }
            catch
            {
                // Any exception in the steps above yields this fixed code instead of propagating.
                return "12345670";
            }
        }


        /// <summary>
        /// 为包月服务提供服务
        /// </summary>
        public static string GetMachineCode(bool HaveUPU, bool HaveMac, bool HaveDisk, int RadomNum)
        {
            // Follows the same steps as the AppKey overload but prepends no key, so its results
            // equal that overload with an empty or null key.
            try
            {
                String MachineCodeString = "";
                if (HaveUPU)
                {
                    MachineCodeString = GetCPUSerialNumber();
                }

                String DiskNum = "";
                if (HaveDisk)
                {
                    DiskNum = GetDiskSerialNumber();
                }

                String Mac = "";
                if (HaveMac)
                {
                    Mac = GetNetWorkMAC();
                }

                String FullStr = MachineCodeString + DiskNum + Mac;
                SHA512 sha = new SHA512Managed();
                byte[] result = sha.ComputeHash(Encoding.UTF8.GetBytes(FullStr));
                Int64 t = 0;
                for (int i = 0; i < result.Length; i++)
                {
                    int iTemp = result[i];
                    t += iTemp;
                }
                t += 999;
                FullStr = t.ToString();
                while (FullStr.Length < 8)
                {
                    FullStr += "0";
                }

                FullStr = FullStr.Substring(0, 8);
                int iRadomNum = int.Parse(FullStr);
                iRadomNum += RadomNum;
                String abc = iRadomNum.ToString();
                while (abc.Length < 8)
                {
                    abc += "0";
                }
                return abc;
            }
            catch
            {
                return "12345670";
            }
        }


        /// <summary>
        /// 根据8位机器码获取机器序列号
        /// </summary>
        /// <param name="MachineCode">8位机器码</param>
        public static string GetActiveCode(string MachineCode)
        {
            // The padding runs outside the try, so a null code throws to the caller rather than
            // returning the fallback.
            while (MachineCode.Length < 8)
            {
                MachineCode += "0";
            }

            try
            {
                // Each output digit comes from the character's code, not its digit value. For
                // example, '5' is 53, so position 0 gives (53+1)%10 = 4, which becomes '4', and
                // position 1 gives 106%10 = 6, which becomes '6'. Adding 48 turns each remainder
                // from 0 to 9 back into a digit character.
                char[] chrGet = {
                    Convert.ToChar((Convert.ToInt16(MachineCode[0]) + 1) % 10 + 48),
                    Convert.ToChar(Convert.ToInt16(MachineCode[1]) * 2 % 10 + 48),
                    Convert.ToChar((Convert.ToInt16(MachineCode[2]) - 10) % 10 + 48),
                    Convert.ToChar(Convert.ToInt16(MachineCode[3]) * 3 % 10 + 48),
                    Convert.ToChar((Convert.ToInt16(MachineCode[4]) + 10) % 10 + 48),
                    Convert.ToChar((Convert.ToInt16(MachineCode[5]) + 19) % 10 + 48),
                    Convert.ToChar(Convert.ToInt16(MachineCode[6]) * 4 % 10 + 48),
                    Convert.ToChar(Convert.ToInt16(MachineCode[7]) * 5 % 10 + 48),

                };

                return new String(chrGet);
            }
            catch
            {
                // Any conversion exception yields this fixed code.
                return "01234567";
            }
        }

        /// <summary>
        /// 根据8位机器码获取机器序列号
        /// </summary>
        /// <param name="MachineCode">8位机器码</param>
        public static string GetNewActiveCode(string MachineCode)
        {
            while (MachineCode.Length < 8)
            {
                MachineCode += "0";
            }

            try
            {
                // Applies the same hash, byte-sum, +999 and zero-pad steps as GetMachineCode but
                // adds no increment, so the result has exactly eight digits.
                String FullStr = MachineCode;
                SHA512 sha = new SHA512Managed();
                byte[] result = sha.ComputeHash(Encoding.UTF8.GetBytes(FullStr));
                Int64 t = 0;
                for (int i = 0; i < result.Length; i++)
                {
                    int iTemp = result[i];
                    t += iTemp;
                }
                t += 999;
                FullStr = t.ToString();
                while (FullStr.Length < 8)
                {
                    FullStr += "0";
                }

                FullStr = FullStr.Substring(0, 8);
                return FullStr;
            }
            catch
            {
                return "12345670";
            }
        }


        public static string GetPlatActiveCode(string MachineCode)
        {
            try
            {

                // Hashes the padded code from GetNewActiveCode a second time with a fixed suffix
                // appended. Because the call sits inside the try, a null code here returns the
                // fallback instead of throwing.
                String FullStr = GetNewActiveCode(MachineCode) + "VENDORSOFThttp://www.vendor.example";
                SHA512 sha = new SHA512Managed();
                byte[] result = sha.ComputeHash(Encoding.UTF8.GetBytes(FullStr));
                Int64 t = 0;
                for (int i = 0; i < result.Length; i++)
                {
                    int iTemp = result[i];
                    t += iTemp;
                }
                t += 999;
                FullStr = t.ToString();
                while (FullStr.Length < 8)
                {
                    FullStr += "0";
                }

                FullStr = FullStr.Substring(0, 8);
                return FullStr;
            }
            catch
            {
                return "12345670";
            }
        }
        /// <summary>
        /// Holds the WMI class object between calls; only GetCPUSerialNumber sets or reads it.
        /// </summary>
        private static ManagementClass ms;
    }
}
