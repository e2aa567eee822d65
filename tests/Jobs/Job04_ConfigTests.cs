using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SSLoad;
using SSRes;
using Xunit;

namespace Jobs
{
    public class Job04_ConfigTests
    {
        // A config table as the tools write it: little-endian head (magic, version, record size, count),
        // then the records, each padded to the record size.
        static byte[] Table(int magic, int unit, int count, params byte[][] records)
        {
            // The count is written as given, not taken from the records, so a head can claim
            // records that are not there.
            MemoryStream s = new MemoryStream();
            BinaryWriter w = new BinaryWriter(s);
            w.Write(magic); w.Write(1); w.Write(unit); w.Write(count);
            foreach (byte[] r in records)
            {
                w.Write(r);
                w.Write(new byte[unit - r.Length]);
            }
            return s.ToArray();
        }

        /// <summary>
        /// BinaryWriter writes little-endian. Types not listed are skipped without a word.
        /// </summary>
        static byte[] Join(params object[] parts)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter w = new BinaryWriter(s);
            foreach (object p in parts)
            {
                switch (p)
                {
                    case byte b: w.Write(b); break;
                    case ushort u16: w.Write(u16); break;
                    case uint u32: w.Write(u32); break;
                    case int i32: w.Write(i32); break;
                    case byte[] bytes: w.Write(bytes); break;
                }
            }
            return s.ToArray();
        }

        [Fact]
        public void ShippedTablesLoadIntoTheProfile()
        {
            GameBoot.Boot();
            ssPlayerProfile p = ssPlayerProfile.Instance;
            p.LoadData();
            // LocalConfig/Exp: the level thresholds 0, 100, 300 ... 4500.
            Assert.Equal(new long[] { -1, 0, 100, 4500, -1 }, new[] { 0, 1, 2, 10, 11 }.Select(p.GetExp));
            // 0 and 99 are level 1 and 100 is level 2. A huge amount stops at the top level, 10.
            Assert.Equal(new[] { 1, 1, 2, 10 }, new long[] { 0, 99, 100, long.MaxValue - 1 }.Select(p.CalcLevel));
            // LocalConfig/TipsFormat: result 0 is the one success row.
            Assert.True(p.IsSuccessfulTip(0));
            Assert.False(p.IsSuccessfulTip(1));
        }

        [Fact]
        public void TableHeadGivesCountAndRecordSizeAndABadHeadReadsAsEmpty()
        {
            byte[] Tip(byte ok, int id) { return Join(ok, id); }
            // A tip record is 5 bytes, but the head says 9. Reading must step by the head's record
            // size for the second tip to come out as 300.
            Tip[] tips = ResourceManager.GetTDRData<Tip>(Table(TResHead.TRES_MAGIC, 9, 2, Tip(1, 7), Tip(0, 300)));
            Assert.Equal(new[] { (1, 7), (0, 300) }, tips.Select(t => ((int)t.chSuccess, t.iID)));
            Assert.Empty(ResourceManager.GetTDRData<Tip>(Table(0x12345678, 5, 1, Tip(1, 1))));     // another magic
            Assert.Empty(ResourceManager.GetTDRData<Tip>(Table(TResHead.TRES_MAGIC, 5, -3)));      // negative count
            Assert.Empty(ResourceManager.GetTDRData<Tip>(new byte[] { 0x54, 0x52, 0x45, 0x53, 1, 0 })); // cut short
        }

        [Fact]
        public void BigFileHandsOnEveryEntryAndReportsAFailure()
        {
            byte[] Zip(string text)
            {
                byte[] raw = Encoding.UTF8.GetBytes(text);
                byte[] dest = new byte[1024];
                ulong len = (ulong)dest.Length;
                zlib.Compress(dest, ref len, raw, (ulong)raw.Length);
                return dest.Take((int)len).ToArray();
            }
            byte[] Big(bool zipped, params string[] names)
            {
                byte[][] data = names.Select(n => zipped ? Zip(n + " content") : Encoding.UTF8.GetBytes(n + " content")).ToArray();
                // The head is a 4-byte count, then per entry a length byte, the name, a 4-byte
                // offset and a 4-byte size. For "one", "bad", "two" that is 4 + 3 × 12 = 40.
                int offset = 4 + names.Sum(n => 1 + n.Length + 8);
                List<object> parts = new List<object> { (uint)names.Length };
                for (int i = 0; i < names.Length; i++)
                {
                    parts.Add((byte)names[i].Length);
                    parts.Add(Encoding.UTF8.GetBytes(names[i]));
                    parts.Add((uint)offset);
                    parts.Add((uint)data[i].Length);
                    offset += data[i].Length;
                }
                parts.AddRange(data);
                return Join(parts.ToArray());
            }
            List<string> got = new List<string>();
            ssBigFile.UnpackCallBack take = (name, content, length) =>
            {
                got.Add(Encoding.UTF8.GetString(content, 0, (int)length));
                return name != "bad";
            };

            // By default unpacking goes on past a failure: all three entries are handed on, and
            // the result is still false.
            Assert.False(ssBigFile.UnPack(Big(true, "one", "bad", "two"), take));
            Assert.Equal(new[] { "one content", "bad content", "two content" }, got);
            got.Clear();
            Assert.False(ssBigFile.UnPack(Big(true, "one", "bad", "two"), take, true, true));   // stops at the failure
            Assert.Equal(2, got.Count);
            got.Clear();
            // The third argument false marks the data as not zipped.
            Assert.True(ssBigFile.UnPack(Big(false, "raw"), take, false));
            Assert.Equal(new[] { "raw content" }, got);
        }

        [Fact]
        public void DriftCarQualityTableGroupsRowsByCar()
        {
            GameBoot.Boot();
            byte[] Row(byte quality, uint car, uint skill, string name)
            {
                byte[] sz = new byte[64];
                Encoding.UTF8.GetBytes(name).CopyTo(sz, 0);
                // 1 + 4 + 4 + 36 + 64 + 2 = 111 bytes, the record size given to Table.
                return Join(quality, car, skill, new byte[36], sz, (ushort)10);
            }
            try
            {
                dwDriftCarQualityCfg.Clear();
                Assert.Equal(0u, dwDriftCarQualityCfg.GetMaxCarQuality(7));                    // the shipped table is empty
                dwDriftCarQualityCfg.FillDriftCarQualityData(Table(TResHead.TRES_MAGIC, 111, 3,
                    Row(1, 7, 11, "Grip"), Row(1, 9, 0, ""), Row(2, 7, 12, "Boost")));
                // Car 7 has rows at quality 1 and 2, so its maximum is 2.
                Assert.Equal(2u, dwDriftCarQualityCfg.GetMaxCarQuality(7));
                Assert.Equal(1u, dwDriftCarQualityCfg.GetMaxCarQuality(9));
                Assert.Equal(12u, dwDriftCarQualityCfg.GetDriftCarQuality(7, 2).dwEnableSkillID);
                Assert.Equal(10, dwDriftCarQualityCfg.GetDriftCarQuality(7, 2).wNeedLevel);
                // Skill 12 of car 7 is enabled at quality 2.
                Assert.Equal(2u, dwDriftCarQualityCfg.GetCarQualityEnabelSkill(7, 12));
                Assert.Equal("Boost", dwDriftCarQualityCfg.GetSkillName(7, 12));
                Assert.Null(dwDriftCarQualityCfg.GetDriftCarQuality(8, 1));
                dwDriftCarQualityCfg.FillDriftCarQualityData(Table(TResHead.TRES_MAGIC, 111, 1, Row(1, 9, 0, "")));
                Assert.Equal(0u, dwDriftCarQualityCfg.GetMaxCarQuality(7));                    // a new table replaces the old
            }
            finally
            {
                dwDriftCarQualityCfg.Clear();
            }
        }
    }
}
