/*
 * Cyroto.Common.Encoder (part 140): the rules the settings stores and packages rest on.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Cyroto.Common.Encoder;
using Xunit;

namespace Cyroto.Tests
{
    /// <summary>
    /// xUnit builds a new instance of this class for every test and calls Dispose after it, so each
    /// test gets its own temp folder name and files written by one test never meet another's.
    /// </summary>
    public class EncoderTests : IDisposable
    {
        /// <summary>
        /// Only the path is made here: the package test creates the folder itself, and the
        /// encrypted-file test leaves the whole cfg chain to the save call.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "enc-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Deleted with everything under it; the Exists check covers the tests that never write
            // to disk.
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Gives an empty CONFIGS set holding one CONFIG table of three string columns (NAME,
        /// VALUE, TIP) and no rows, for SetProperty and DeSerialize to fill.
        /// </summary>
        private static DataSet ConfigStruct()
        {
            // The shape of ClientConfig.GetConfigStruct.
            DataSet ds = new DataSet("CONFIGS");
            DataTable t = new DataTable("CONFIG");
            t.Columns.Add("NAME", typeof(string));
            t.Columns.Add("VALUE", typeof(string));
            t.Columns.Add("TIP", typeof(string));
            ds.Tables.Add(t);
            return ds;
        }

        [Fact]
        public void SetPropertyThenGetPropertyGivesTheValue()
        {
            DataSet ds = ConfigStruct();
            DataSetCoder.SetProperty(ref ds, 0, "name", "DataSource", "value", "db1");
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISLocalService", "value", "True");
            DataSetCoder.SetProperty(ref ds, 0, "name", "DataSource", "value", "db2");

            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Equal("db2", DataSetCoder.GetProperty(ds, 0, "name", "DataSource", "value"));
            // The row was written with "name" and "value" but is read here with "NAME" and
            // "VALUE", so the column lookup must ignore case.
            Assert.Equal("True", DataSetCoder.GetProperty(ds, 0, "NAME", "ISLocalService", "VALUE"));
            // A key with no row gives null, not an empty string.
            Assert.Null(DataSetCoder.GetProperty(ds, 0, "name", "Missing", "value"));

            DataSet none = null;
            // With a null set passed by ref, SetProperty must build a set and hand it back through
            // the ref; the call returns the value it stored.
            Assert.Equal("v", DataSetCoder.SetProperty(ref none, 0, "name", "k", "value", "v"));
            Assert.Equal("v", DataSetCoder.GetProperty(none, 0, "name", "k", "value"));
        }

        [Fact]
        public void DeSerializeFillsTheCallersStructure()
        {
            DataSet ds = ConfigStruct();
            // The value holds XML's special characters, so the round trip also checks that they
            // are escaped and restored.
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGCODE", "VALUE", "a<&>b");
            string text = DataSetCoder.Serialize(ds);

            // DeSerialize fills the structure it is given and returns it; the value is read from
            // that returned set.
            DataSet back = DataSetCoder.DeSerialize(ConfigStruct(), text);
            Assert.Equal("a<&>b", DataSetCoder.GetProperty(back, 0, "NAME", "REGCODE", "VALUE"));
            // The XML pair builds a new set with no template, yet must keep the table name CONFIG
            // and the escaped value.
            DataSet fresh = DataSetCoder.DeSerializeDataSetFromXml(DataSetCoder.SerializeDataSetToXml(ds));
            Assert.Equal("CONFIG", fresh.Tables[0].TableName);
            Assert.Equal("a<&>b", DataSetCoder.GetProperty(fresh, 0, "NAME", "REGCODE", "VALUE"));
        }

        [Fact]
        public void EncryptedCompressedFileRoundTrips()
        {
            // This set has no tables at all, so SetProperty on table 0 must create the table and
            // its name/value columns itself.
            DataSet ds = new DataSet();
            DataSetCoder.SetProperty(ref ds, 0, "name", "HttpRoot", "value", "http://127.0.0.1/");
            // A non-ASCII value checks that the text encoding survives compression and encryption.
            DataSetCoder.SetProperty(ref ds, 0, "name", "Password", "value", "秘密");
            string file = Path.Combine(_dir, "cfg", "MainConfig", "K1", "MainConfig.cfg");

            // None of the folders under _dir exist yet, so the save must create the
            // cfg/MainConfig/K1 chain.
            DataSetCoder.SaveEncryAndCompressDataSetToFile(file, ds);
            string raw = Encoding.UTF8.GetString(File.ReadAllBytes(file));
            // Reading the bytes as UTF-8 and not finding a key name shows that the file is not
            // stored as plain XML.
            Assert.DoesNotContain("HttpRoot", raw);

            DataSet back = DataSetCoder.DecryAndDecompreeDataSetFromFile(file);
            Assert.Equal("http://127.0.0.1/", DataSetCoder.GetProperty(back, 0, "name", "HttpRoot", "value"));
            Assert.Equal("秘密", DataSetCoder.GetProperty(back, 0, "name", "Password", "value"));
        }

        [Fact]
        public void EncryptRoundTripsAndAWrongKeyFails()
        {
            byte[] data = Encoding.UTF8.GetBytes("<AUTHSET>试用</AUTHSET>");
            byte[] enc = Encrypt.EncryptBytes(data, "AUTH_ENCRYPTION_KEY");

            Assert.NotEqual(data, enc);
            Assert.Equal(data, Encrypt.DecryptBytes(enc, "AUTH_ENCRYPTION_KEY"));
            // ThrowsAny accepts CryptographicException or any subclass; a different key must fail
            // rather than return wrong bytes.
            Assert.ThrowsAny<CryptographicException>(() => Encrypt.DecryptBytes(enc, "AUTH_ENCRYPTION_KEY2"));
            // Flipping one bit in the middle of the ciphertext must also make decryption throw,
            // not hand back altered data.
            enc[enc.Length / 2] ^= 1;
            Assert.ThrowsAny<CryptographicException>(() => Encrypt.DecryptBytes(enc, "AUTH_ENCRYPTION_KEY"));
            // Compression is checked on its own, apart from encryption.
            Assert.Equal(Compression.DeCompressBytes(Compression.CompressBytes(data)), data);
        }

        [Fact]
        public void PackageThenUnpackageGivesTheSameFiles()
        {
            string src = Path.Combine(_dir, "Setup");
            // A nested system/SCRIPT folder checks that relative paths are kept through the round
            // trip.
            Directory.CreateDirectory(Path.Combine(src, "system", "SCRIPT"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "first file");
            byte[] big = new byte[200000];
            // Seed 7 makes the 200000 random bytes the same on every run; random data also barely
            // compresses.
            new Random(7).NextBytes(big);
            File.WriteAllBytes(Path.Combine(src, "system", "SCRIPT", "b.bin"), big);
            // A zero-length file must still be packed and come back empty.
            File.WriteAllBytes(Path.Combine(src, "empty.dat"), new byte[0]);

            // As for a self-extracting .exe: the package goes after what the file already holds.
            string pkg = Path.Combine(_dir, "out.exe");
            // These leading bytes are content the file already holds; UnPackage must find the
            // package after them.
            File.WriteAllBytes(pkg, new byte[] { 0x4D, 0x5A, 1, 2, 3 });
            DnsFile packer = new DnsFile();
            packer.PackageSysInfo = new PackageTool.SystemInfo { Vision = "2", Guid = "G", UpdateGuid = "U" };
            int lastMain = -1;
            // Only the last MainProgress reported is kept; it must reach 100 by the time Package
            // returns.
            packer.Encordering += e => lastMain = e.MainProgress;
            // Package returns the number of files it packed: a.txt, b.bin and empty.dat make 3.
            Assert.Equal(3, packer.Package(pkg, src));
            Assert.Equal(100, lastMain);

            string dst = Path.Combine(_dir, "Start");
            DnsFile unpacker = new DnsFile();
            // The Start folder does not exist beforehand; UnPackage creates it and reports the
            // same 3 files.
            Assert.Equal(3, unpacker.UnPackage(pkg, dst));
            Assert.Equal("first file", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(dst, "system", "SCRIPT", "b.bin")));
            Assert.Empty(File.ReadAllBytes(Path.Combine(dst, "empty.dat")));
            Assert.Equal("2", unpacker.PackageSysInfo.Vision);
            Assert.Equal("U", unpacker.PackageSysInfo.UpdateGuid);
            // A file with no package in it gives 0 rather than an exception.
            Assert.Equal(0, new DnsFile().UnPackage(Path.Combine(src, "a.txt"), dst));
        }

        [Fact]
        public void XmlCoderReadsNodesOfDocumentsAndFragments()
        {
            string doc = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><EXPRESSION FLAG=\"1.0\">"
                + "<CODE>001</CODE><DESCRIPTION>经济类型</DESCRIPTION></EXPRESSION>";
            Assert.Equal("001", XmlCoder.GetFistNodeInnerText(doc, "CODE"));
            Assert.Equal("经济类型", XmlCoder.GetFistNodeInnerText(doc, "DESCRIPTION"));
            // A missing node gives an empty string, unlike GetProperty's null.
            Assert.Equal("", XmlCoder.GetFistNodeInnerText(doc, "MARKER"));

            // Several top-level elements make this text a fragment, not a well-formed document,
            // yet its nodes must still be readable.
            string fragment = "<SheetID>S1</SheetID><X>3</X><Y>4</Y><Content>AVG(B2:B5)</Content>";
            Assert.Equal("4", XmlCoder.GetFistNodeInnerText(fragment, "Y"));
            // GetNodeList returns every match, so the two ITEMS give a count of 2.
            Assert.Equal(2, XmlCoder.GetNodeList("<GRIDS><ITEMS/><ITEMS/></GRIDS>", "ITEMS").Count);
            // Text that is not XML gives an empty string rather than an exception.
            Assert.Equal("", XmlCoder.GetFistNodeInnerText("plain text", "CODE"));
        }

        [Fact]
        public void DesignTagerRoundTripsThroughItsXml()
        {
            DesignTager d = new DesignTager();
            d.SetTager(new TagerStruct(1, 2, "@TBLCOL", "T_A.NAME"));
            // The CR LF and the angle brackets check that Serialize keeps content that breaks
            // lines or looks like markup.
            d.SetTager(new TagerStruct(1, 2, "@Formular", "[T.A] + 1\r\n<x>"));
            d.SetTager(new TagerStruct(1, 2, "@TBLCOL", "T_A.CODE"));

            DesignTager back = new DesignTager();
            back.Deserialize(d.Serialize());
            Assert.Equal(2, back.GetTagers().Length);
            // The flag is asked for in lower case and still finds @TBLCOL, so flag matching
            // ignores case.
            Assert.Equal("T_A.CODE", back.GetTager(1, 2, "@tblcol").Content);
            Assert.Equal("[T.A] + 1\r\n<x>", back.GetTager(1, 2, "@Formular").Content);
            bool found = true;
            Assert.Equal("", back.GetTager(5, 5, "@TBLCOL", ref found).TypeFlag);
            Assert.False(found);
        }
    }
}
