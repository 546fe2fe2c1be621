// Stand-ins for the maker's small shared libraries: PelriRia.HTMLHelp (help topics),
// PelriRia.Tools (icons, pictures, late-bound calls) and the namespaces that the add-in imports
// but calls nothing from (PelriRia.Utils, PelriRia.Synthesis, Excel_Utilities).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace PelriRia.HTMLHelp
{
    /// <summary>No help viewer is rebuilt: ShowTopic tells which topic was asked for, and keeps it.</summary>
    public static class Helper
    {
        public static string LastProduct { get; private set; }
        public static int LastTopic { get; private set; }

        public static void ShowTopic(object owner, string product, int topic)
        {
            LastProduct = product;
            LastTopic = topic;
            Console.WriteLine("Help: {0}, topic {1}", product, topic);
        }
    }
}

namespace PelriRia.Tools
{
    /// <summary>The images of a multi-image icon, read from its .ico data.</summary>
    public class MultiIcon
    {
        private readonly byte[] data;
        private readonly List<int[]> entries = new List<int[]>(); // width, height, bits, size, offset

        public MultiIcon(Icon icon)
        {
            using (MemoryStream s = new MemoryStream())
            {
                icon.Save(s);
                data = s.ToArray();
            }
            int count = BitConverter.ToUInt16(data, 4);
            for (int i = 0; i < count; i++)
            {
                int at = 6 + 16 * i;
                entries.Add(new[] { data[at] == 0 ? 256 : data[at], data[at + 1] == 0 ? 256 : data[at + 1],
                    BitConverter.ToUInt16(data, at + 6), BitConverter.ToInt32(data, at + 8), BitConverter.ToInt32(data, at + 12) });
            }
        }

        /// <summary>The image of that size and colour depth; null where the icon has none.</summary>
        public Icon FindIcon(int width, int height, int bits)
        {
            int index = entries.FindIndex(e => e[0] == width && e[1] == height && e[2] == bits);
            return index < 0 ? null : BuildIcon(index);
        }

        /// <summary>An icon of the index-th image alone, counted from 0.</summary>
        public Icon BuildIcon(int index)
        {
            int[] e = entries[index];
            using (MemoryStream s = new MemoryStream())
            {
                BinaryWriter w = new BinaryWriter(s);
                w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)1);
                w.Write(data, 6 + 16 * index, 12);
                w.Write(22);
                w.Write(data, e[4], e[3]);
                w.Flush();
                s.Position = 0;
                return new Icon(s);
            }
        }
    }

    /// <summary>Stand-in OLE picture: it keeps the image it was made from.</summary>
    public class PictureDisp : stdole.IPictureDisp
    {
        public PictureDisp(Image image)
        {
            Image = image;
        }

        public Image Image { get; private set; }
        public int Width { get { return Image.Width; } }
        public int Height { get { return Image.Height; } }
    }

    public static class CustomAxHost
    {
        public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
        {
            return new PictureDisp(image);
        }
    }

    /// <summary>Late-bound property sets and method calls made with the en-US culture.</summary>
    public static class InvokeMemberHelper
    {
        private static readonly CultureInfo international = new CultureInfo("en-US");

        public static void SetPropertyInternational(object target, string name, object value)
        {
            target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, new[] { value }, international);
        }

        public static object InvokeMethodInternational(object target, string name, object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, international);
        }
    }
}

namespace PelriRia.Utils
{
    /// <summary>The add-in imports this namespace and calls nothing from it.</summary>
    public static class NamespaceAnchor {}
}

namespace PelriRia.Synthesis
{
    /// <summary>The add-in imports this namespace and calls nothing from it.</summary>
    public static class NamespaceAnchor {}
}

namespace Excel_Utilities
{
    /// <summary>The add-in imports this namespace and calls nothing from it.</summary>
    public static class NamespaceAnchor {}
}
