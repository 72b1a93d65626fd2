/*
 * Gives each subclass T one lazily created shared instance, reached through the static Instance
 * property. The nested factory's static constructor builds the instance by reflection through T's
 * non-public parameterless constructor. The runtime runs that constructor once, on first access,
 * and the runtime's type-initialization lock makes that first access thread-safe.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;

namespace DallaVo 
{
	public abstract class SingletonBase<T> where T : class
	{
	    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
	    public static T Instance
	    {
	        get { return SingletonFactory.Instance; }
	    }

	    protected SingletonBase()
	    {
	    }

	    private class SingletonFactory
	    {
	        /// <summary>
	        /// Assigned once in the static constructor and never reassigned.
	        /// </summary>
	        internal static readonly T Instance;

	        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
	        static SingletonFactory()
	        {
	            Instance = GetInstance();
	        }

	        private SingletonFactory()
	        {
	        }

	        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.InvokeMember")]
	        private static T GetInstance()
	        {
	            Type type = typeof(T);
	            T instance;

	            try
	            {
	                // The binding flags look only for a non-public instance constructor, so T must
	                // declare one with no parameters.
	                instance = (T)type.InvokeMember(type.Name,
	                                                BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.NonPublic,
	                                                null, null, null, CultureInfo.InvariantCulture);
	            }
	            catch (MissingMethodException ex)
	            {
	                // Rethrown as a clearer error; because it is raised inside a static
	                // constructor, callers of Instance receive it wrapped in a
	                // TypeInitializationException.
	                throw new TypeLoadException(string.Format(CultureInfo.CurrentCulture,
	                                                          "The type '{0}' must have a private constructor to be used in the Singleton pattern.",
	                                                          type.FullName), ex);
	            }

	            return instance;
	        }
	    }    
	}
}
