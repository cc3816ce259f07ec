// A plain stand-in for the Unity engine (not on these machines): the host's frame loop, time,
// input, logging and screen capture, with just the members that src/ calls. Engine is the
// host's side, which the example and the tests drive.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<object> pressed = new HashSet<object>(), down = new HashSet<object>();
        internal static float time;
        internal static int frame;

        /// <summary>Runs whole frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            for (float end = time + seconds - Time.fixedDeltaTime / 2; time < end;)
                Frame();
        }

        /// <summary>Holds the key down in the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        /// <summary>Holds the virtual button down in the next frame.</summary>
        public static void Press(string button) { pressed.Add(button); }

        /// <summary>Destroys every object and sets the time back to 0.</summary>
        public static void Reset()
        {
            foreach (var g in all.ToArray())
                Kill(g);
            doomed.Clear();
            coroutines.Clear();
            pressed.Clear();
            time = 0;
            frame = 0;
        }

        /// <summary>One frame of one fixed step: Start, FixedUpdate, physics, coroutines waiting for
        /// the fixed update, Update, the other coroutines and repeated invokes, then the destroys.</summary>
        private static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            down.UnionWith(pressed);
            pressed.Clear();
            var scripts = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in scripts.Where(b => b.live && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            Send(scripts, "FixedUpdate");
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>().Where(rb => !rb.isKinematic))
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            Resume(true);
            Send(scripts, "Update");
            Resume(false);
            foreach (var o in doomed.ToArray())
                Kill(o);
            doomed.Clear();
            down.Clear();
        }

        private static void Send(MonoBehaviour[] scripts, string method)
        {
            foreach (var b in scripts.Where(b => b.live && b.started))
                b.Send(method);
        }

        private static void Resume(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c))
                    continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (fixedStep ? c.wait is WaitForFixedUpdate
                    : !(c.wait is WaitForFixedUpdate) && c.frame < frame && (!(c.wait is WaitForSeconds) || time >= c.due))
                    c.Step();
            }
        }

        private static void Kill(Object o)
        {
            if (!o)
                return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (var c in g.components.ToArray())
                    Kill(c);
                g.transform.SetParent(null);
                all.Remove(g);
                g.destroyed = true;
                return;
            }
            var component = (Component)o;
            component.gameObject.components.Remove(component);
            component.destroyed = true;
            (component as MonoBehaviour)?.Refresh();
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get { return fixedDeltaTime; } }
    }

    public enum KeyCode { Backslash }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return Engine.down.Contains(buttonName); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>The stand-in screen's size: there is no renderer, so a capture is a blank image.</summary>
        public const int ScreenWidth = 320, ScreenHeight = 180;

        /// <summary>Writes a blank PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize), width = ScreenWidth * scale, height = ScreenHeight * scale;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[(width * 3 + 1) * height]);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(file, "IHDR", header);
            WriteChunk(file, "IDAT", pixels.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
            Encoding.ASCII.GetBytes(type).CopyTo(chunk, 4);
            data.CopyTo(chunk, 8);
            uint crc = ~0u;
            foreach (var b in chunk.AsSpan(4, data.Length + 4))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(data.Length + 8), ~crc);
            s.Write(chunk);
        }
    }
}
