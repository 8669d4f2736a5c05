// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
	/// <summary>A licence as the document keeps it. This stand-in never creates one.</summary>
	public abstract class UltraLicense : License
	{
	}

	/// <summary>Names the product whose licence a component asks for.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName)
		{
			this.ProductName = productName;
		}

		public string ProductName { get; private set; }
	}

	/// <summary>Grants no licence: there is no licence file, so it always throws FileNotFoundException.</summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			throw new FileNotFoundException("No licence file was found for " + type.Name + ".");
		}
	}

	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>Reads the messages from the string tables ("*.strings.resources") of the loaded assemblies.</summary>
	public static class SR
	{
		public static string GetString(string key)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;

				foreach (string name in assembly.GetManifestResourceNames())
				{
					if (!name.EndsWith(".strings.resources", StringComparison.OrdinalIgnoreCase))
						continue;

					string value = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly).GetString(key);
					if (value != null)
						return value;
				}
			}

			return key;
		}
	}

	[Serializable]
	public abstract class DisposableObject : IDisposable
	{
		[NonSerialized]
		private bool disposed;

		public bool Disposed { get { return this.disposed; } }

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
		}

		protected void VerifyNotDisposed()
		{
			if (this.disposed)
				throw new ObjectDisposedException(this.GetType().Name);
		}

		protected virtual void OnDispose()
		{
		}
	}

	/// <summary>Describes a property change: the object that changed, its property id and the change that caused it.</summary>
	public class PropChangeInfo
	{
		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.Source = source;
			this.PropId = propId;
			this.Trigger = trigger;
		}

		public object Source { get; private set; }

		public object PropId { get; private set; }

		public PropChangeInfo Trigger { get; private set; }
	}

	public delegate void SubObjectPropChangeHandler(PropChangeInfo propChange);

	/// <summary>A settings object owned by another: it reports its changes to its owner.</summary>
	[Serializable]
	public abstract class SubObjectBase : DisposableObject
	{
		[field: NonSerialized]
		public event SubObjectPropChangeHandler SubObjectPropChanged;

		[NonSerialized]
		private SubObjectPropChangeHandler subObjectPropChangeHandler;

		/// <summary>Hooked to the sub-objects of this object; it calls OnSubObjectPropChanged.</summary>
		protected SubObjectPropChangeHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		protected virtual void NotifyPropChange(object propId, PropChangeInfo trigger = null)
		{
			SubObjectPropChangeHandler handler = this.SubObjectPropChanged;
			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(propChange.PropId, propChange);
		}

		public virtual bool ShouldSerialize()
		{
			return false;
		}

		public virtual void Reset()
		{
		}
	}

	/// <summary>A description given by its resource key.</summary>
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key) : base(key)
		{
		}
	}

	/// <summary>A category given by its resource key.</summary>
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key) : base(key)
		{
		}
	}
}

namespace Infragistics.Shared.Serialization
{
	/// <summary>Collects the named values an object saves.</summary>
	public class ObjectStreamer
	{
		private readonly IDictionary dictionary = new Hashtable();

		public IDictionary Dictionary { get { return this.dictionary; } }
	}

	public static class Utils
	{
		/// <summary>Returns the entry's value as the given type; the existing value when the entry holds none.</summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object existing)
		{
			object value = entry.Value;
			if (value == null)
				return existing;

			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
	}
}
