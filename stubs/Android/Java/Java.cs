// Stand-in for the Java runtime bindings of Mono.Android: Java.Lang (Object, Throwable, Exception,
// ICharSequence, Class), Java.IO (File, FileOutputStream) and Android.Runtime (IJavaObject,
// JniHandleOwnership, GeneratedEnumAttribute). Plain .NET objects; no JNI.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>
    /// Marks an object that stands for a Java object.
    /// </summary>
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>
    /// How a wrapper owns its Java handle (ignored here).
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    /// <summary>
    /// Marks a parameter whose int values map to an enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Java.Lang
{
    using Android.Runtime;

    /// <summary>
    /// The base of every Java-side object.
    /// </summary>
    public class Object : IJavaObject
    {
        public Object()
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new StandIn.Chars(value);
        }
    }

    /// <summary>
    /// Java's throwable; a .NET exception here.
    /// </summary>
    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// java.lang.Exception.
    /// </summary>
    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// java.lang.RuntimeException.
    /// </summary>
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// java.lang.IllegalArgumentException.
    /// </summary>
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// java.lang.IllegalStateException.
    /// </summary>
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// java.lang.IndexOutOfBoundsException.
    /// </summary>
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Text as Java sees it.
    /// </summary>
    public interface ICharSequence : IEnumerable<char>, IJavaObject
    {
        char CharAt(int index);

        int Length();

        string ToString();
    }

    /// <summary>
    /// A Java class object; only its name is used.
    /// </summary>
    public sealed class Class : Object
    {
        private Class(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static Class FromType(Type type)
        {
            return new Class(type.FullName);
        }
    }
}

namespace Java.IO
{
    /// <summary>
    /// java.io.File over a path of this machine.
    /// </summary>
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(string parent, string child)
        {
            Path = System.IO.Path.Combine(parent, child);
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public override string ToString()
        {
            return Path;
        }
    }

    /// <summary>
    /// java.io.FileOutputStream writing a real file.
    /// </summary>
    public class FileOutputStream : Java.Lang.Object
    {
        private System.IO.FileStream stream;

        public FileOutputStream(File file)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file.AbsolutePath));
            stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create);
        }

        public void Write(byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        public void Flush()
        {
            stream?.Flush();
        }

        public void Close()
        {
            stream?.Dispose();
            stream = null;
        }

        protected override void Dispose(bool disposing)
        {
            Close();
        }
    }
}

namespace StandIn
{
    using Android.Text;
    using Java.Lang;

    /// <summary>
    /// Plain text behind ICharSequence, ISpanned and IEditable. An editable bound to a text view
    /// writes its changes back through the view (so watchers run).
    /// </summary>
    public class Chars : Java.Lang.Object, ICharSequence, ISpanned, IEditable
    {
        private string text;
        private readonly Android.Widget.TextView owner;

        public Chars(string text)
        {
            this.text = text ?? string.Empty;
        }

        internal Chars(Android.Widget.TextView owner)
        {
            this.owner = owner;
        }

        private string Value
        {
            get => owner != null ? owner.Text : text;
            set
            {
                if (owner != null)
                {
                    owner.Text = value;
                }
                else
                {
                    text = value;
                }
            }
        }

        public char CharAt(int index) => Value[index];

        public int Length() => Value.Length;

        public override string ToString() => Value;

        public IEnumerator<char> GetEnumerator() => Value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IEditable Delete(int start, int end)
        {
            Value = Value.Remove(start, end - start);
            return this;
        }
    }
}
