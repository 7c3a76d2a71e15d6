/*
	Returns controller implementations based on character type, etc.
*/

using System;
using System.Reflection;
using System.Collections;


namespace Tortadex.Logic.Controllers
{
	/// <summary>
	/// Holds all the character controller specifications and implementations.
	/// </summary>
	public sealed class ControllerFactory
	{
		private static ControllerFactory mgInstance = new ControllerFactory();
		/// <summary>
		/// Maps a type's full name to its Type; ListDictionary searches its entries linearly, which
		/// suits a small number of controller types.
		/// </summary>
		private IDictionary mControllerTypes;
		public static ControllerFactory Instance
		{
			get
			{
				return mgInstance;
			}
		}

		//we always default to the default controller
		private IController mDefaultController = new DefaultController();

		// Singleton so private
		private ControllerFactory()
		{
			mControllerTypes = new System.Collections.Specialized.ListDictionary();
			// Registers the default controller under its full name, so a request for that name
			// never needs a lookup.
			RegisterControllerType( mDefaultController.GetType().FullName );
		}

		private void RegisterControllerType(string fullName)
		{
			Type controllerType = GetTypeForName( fullName );
			// If the name cannot be resolved, controllerType is null and reading FullName throws;
			// Add also throws if the name is already a key.
			mControllerTypes.Add( controllerType.FullName, controllerType);
		}

		/// <summary>
		/// Case-sensitive search that returns null instead of throwing: the entry assembly first,
		/// then each directly referenced assembly in order.
		/// </summary>
		private Type GetTypeForName(string fullName)
		{
			Assembly a = Assembly.GetEntryAssembly();
			Type t = a.GetType( fullName, false, false );

			if ( t != null ) 
			{
				return t;
			}

			AssemblyName[] refAssemblies = a.GetReferencedAssemblies();
			foreach ( AssemblyName assemblyName in refAssemblies ) 
			{
				Assembly refAssembly = Assembly.Load( assemblyName );
				t = refAssembly.GetType(fullName, false, false );

				if ( t != null ) 
				{
					return t;
				}
			}
			return null;
		}

		private IController GetControllerForType(Type t)
		{
			// Needs a public parameterless constructor and builds a fresh instance on every call.
			return (IController) t.GetConstructor(Type.EmptyTypes).Invoke(null);
		}

		public IController DefaultController
		{
			get
			{
				return mDefaultController;
			}
		}

		/// <summary>
		/// Registers unknown names on first request, then always returns a new controller, unlike
		/// DefaultController, which returns one shared instance.
		/// </summary>
		public IController GetControllerForType(string type)
		{
			if (!mControllerTypes.Contains(type)) 
			{
				RegisterControllerType(type);
			}

			return GetControllerForType(mControllerTypes[type] as Type);
		}
	}
}
