// The booted game (GameBoot), requests the game queued, config tables as the server sends them, and
// menus' widget fields as their prefabs fill them.
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Protocol;

namespace Jobs
{
    static class BootedGame
    {
        public static ssGame Game()
        {
            return GameBoot.Boot();
        }

        public static void ClearQueued()
        {
            GameBoot.Get<Queue<Network.MsgQueueInfo>>(Network.Instance, "mCSMsgQueue").Clear();
        }

        public static List<CSMsg> Queued(CSMSGIDS id)
        {
            return GameBoot.Queued().FindAll(m => m.stHead.wMsgID == (ushort)id);
        }

        // The TRES head (magic, version, row size, count), then the rows, little-endian.
        public static byte[] Table(int rowSize, params byte[][] rows)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write(SSLoad.TResHead.TRES_MAGIC); w.Write(1); w.Write(rowSize); w.Write(rows.Length);
            foreach (byte[] r in rows) w.Write(r);
            return m.ToArray();
        }

        // Saves a table where the player keeps downloaded config; null deletes it.
        public static void Downloaded(string name, byte[] table)
        {
            string path = Path.Combine(Utility.LocalStoragePath, "Config", Localization.instance.currentLanguage, name + ".bytes");
            if (table == null) { File.Delete(path); return; }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, table);
        }

        // Each public widget field a blank object of its type, arrayLength of them per array; fields
        // that leaveOut names stay null.
        public static void Widgets(object owner, int arrayLength, System.Func<string, bool> leaveOut = null)
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                System.Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if ((leaveOut != null && leaveOut(f.Name)) || !typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
                System.Array a = System.Array.CreateInstance(t, f.FieldType.IsArray ? arrayLength : 1);
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(t == typeof(UnityEngine.GameObject) ? new UnityEngine.GameObject(f.Name) : (object)new UnityEngine.GameObject(f.Name).AddComponent(t), i);
                f.SetValue(owner, f.FieldType.IsArray ? a : a.GetValue(0));
            }
        }
    }
}
