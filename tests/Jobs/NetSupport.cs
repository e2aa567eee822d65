using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Protocol;

namespace Jobs
{
    // Reads what the game queued on a Network (as its send loop would), and builds config tables.
    static class NetSupport
    {
        const BindingFlags PrivateInstance = BindingFlags.Instance | BindingFlags.NonPublic;

        // The player creates ssGame first; the config tables and tips hang off its profile.
        public static void Boot()
        {
            TestEnv.Init();
            if (ssGame.Instance == null) new UnityEngine.GameObject("ssGame").AddComponent<ssGame>();
        }

        public static List<CSMsg> Drain(Network net = null)
        {
            var queue = (Queue<Network.MsgQueueInfo>)typeof(Network).GetField("mCSMsgQueue", PrivateInstance).GetValue(net ?? Network.Instance);
            var list = new List<CSMsg>();
            while (queue.Count > 0) list.Add(queue.Dequeue().msg);
            return list;
        }

        // A config table as the server sends it (ssPlayerProfile.FillData): the TRES head, then each
        // record's fields in declaration order, little-endian, fixed arrays at full length.
        public static byte[] Table<T>(params T[] rows)
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            foreach (T r in rows) Write(w, r);
            var all = new MemoryStream();
            var h = new BinaryWriter(all);
            h.Write(SSLoad.TResHead.TRES_MAGIC); h.Write(1); h.Write(rows.Length == 0 ? 0 : (int)body.Length / rows.Length); h.Write(rows.Length);
            h.Write(body.ToArray());
            return all.ToArray();
        }

        static void Write(BinaryWriter w, object o)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Value(w, f.GetValue(o));
        }

        static void Value(BinaryWriter w, object o)
        {
            switch (o)
            {
                case byte v: w.Write(v); break;
                case sbyte v: w.Write(v); break;
                case ushort v: w.Write(v); break;
                case short v: w.Write(v); break;
                case uint v: w.Write(v); break;
                case int v: w.Write(v); break;
                case ulong v: w.Write(v); break;
                case long v: w.Write(v); break;
                case float v: w.Write(v); break;
                case byte[] v: w.Write(v); break;
                case System.Array v: foreach (object e in v) Value(w, e); break;
                case object v: Write(w, v); break;
            }
        }
    }
}
