using System;
using System.Reflection;
using System.Security.Permissions;

namespace CALLABEX.RMS.Plugin
{
	/// <summary>
	/// CLateBinding class
	/// Class to wrap object for use with Reflection.
	/// </summary>
	public class CLateBinding
	{
		/// <summary>
		/// Object to wrap. 
		/// </summary>
		private object oLocalInterface; 

		/// <summary>
		/// Constructor accepts object to wrap.
		/// </summary>
		/// <param name="LocalInterface"></param>
		public CLateBinding(object LocalInterface)
		{
			oLocalInterface = LocalInterface;
		}

		/// <summary>
		/// GetProperty
		/// Run-time wrapper for GetProperty.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Object GetProperty(string name)
		{
			// Every failure, whether a missing member, wrong argument count or an exception thrown
			// by the target, is swallowed here and comes back as null, so callers cannot tell a
			// failed call from a property whose value is null.
			try
			{
				// A null wrapped object is not an error: every getter returns null and every
				// setter or call does nothing.
				if (null==oLocalInterface) return null;
				return(oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty,null,oLocalInterface,null));
			}
			catch
			{
				return null;
			}

		}

		/// <summary>
		/// GetProperty
		/// Run-time wrapper for GetProperty.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="argument"></param>
		/// <returns></returns>
		public Object GetProperty(string name, Object argument)
		{
			try
			{
				if (null==oLocalInterface) return null;
				// A single argument is always wrapped in a one-element array, so passing null
				// still sends one null argument rather than none.
				Object[] arg = {argument};
				return(oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty,null,oLocalInterface, arg));
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// GetProperty
		/// Run-time wrapper for GetProperty.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public Object GetProperty(string name, Object[] arguments)
		{
			try
			{
				if (null==oLocalInterface) return null;
				return(oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty,null,oLocalInterface, arguments));
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// SetProperty
		/// Run-time wrapper for SetProperty.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="argument"></param>
		public void SetProperty(string name, Object argument)
		{
			// Failures are discarded silently, so a caller gets no sign that the value was not
			// written.
			try
			{
				if (null==oLocalInterface) return;
				Object[] arg = new Object[] {argument};
				oLocalInterface.GetType().InvokeMember(name, BindingFlags.SetProperty,null,oLocalInterface, arg);
			}
			catch
			{
			}
		}

		/// <summary>
		/// InvokeMember
		/// Run-time wrapper for InvokeMember
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private object InvokeMember(string name)
		{
			try
			{
				if (null==oLocalInterface) return null;
				return(oLocalInterface.GetType().InvokeMember(name, BindingFlags.InvokeMethod,null,oLocalInterface, null));
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// InvokeMethod
		/// Run-time wrapper to Invoke a method.
		/// </summary>
		/// <param name="name"></param>
		public void InvokeMethod(string name)
		{
			// The result is discarded; this is GetMethod with the return value ignored, with the
			// same swallowing of errors.
			GetMethod(name);
		}

		/// <summary>
		/// InvokeMethod
		/// Run-time wrapper to Invoke a method.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="argument"></param>
		public void InvokeMethod(string name, object argument)
		{
			GetMethod(name, argument);
		}

		/// <summary>
		/// InvokeMethod
		/// Run-time wrapper to Invoke a method.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="arguments"></param>
		public void InvokeMethod(string name, object[] arguments)
		{
			GetMethod(name, arguments);
		}

        /// <summary>
        /// Calls a method and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Object returned from the method.</returns>
		public object GetMethod(string name)
		{
			// A null argument array makes InvokeMember call the member with no arguments.
			return GetMethod(name, null);
		}

        /// <summary>
        /// Calls a method which accepts one argument and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Object returned from the method.</returns>
		public object GetMethod(string name, object argument)
		{
			// Unlike GetMethod(name), this always passes exactly one argument, even when argument
			// is null.
			object[] arg = new object[] {argument};
			return GetMethod(name, arg);
		}

        /// <summary>
        /// Calls a method which accepts arguments and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Object returned from the method.</returns>
		public object GetMethod(string name, params object[] arguments)
		{
			try
			{
				if (null==oLocalInterface) return null;
				// The same null-on-failure rule applies as for GetProperty, so a void method and a
				// failed call both return null.
				return(oLocalInterface.GetType().InvokeMember(name, BindingFlags.InvokeMethod,null,oLocalInterface, arguments));
			}
			catch
			{
				return null;
			}
		}

        /// <summary>
        /// Calls a method and returns a string reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Returns result as string.</returns>
		public string GetStringMethod(string name)
		{
			try
			{
				// A null result throws on ToString and lands in the catch, so failure and a null
				// result both give an empty string.
				return GetMethod(name).ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// Calls a method and returns a string reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Returns result as string.</returns>
		public string GetStringMethod(string name, object argument)
		{
			try
			{
				return GetMethod(name, argument).ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// Calls a method and returns a string reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Returns result as string.</returns>
		public string GetStringMethod(string name, params object[] arguments)
		{
			try
			{
                object obj = GetMethod(name, arguments);
                // Here a null result is checked explicitly instead of relying on the catch, with
                // the same empty-string outcome.
                if(obj==null) return string.Empty;
				return obj.ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// Calls a method and returns a boolean reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Returns result as boolean.</returns>
		public bool GetBooleanMethod(string name)
		{
			try
			{
				// bool.Parse only accepts "True" or "False" in any case, with surrounding white
				// space allowed. A numeric COM result such as -1 or 0 fails to parse and yields
				// false.
				return bool.Parse(GetMethod(name).ToString());
			}
			catch
			{
				return false;
			}
		}
        /// <summary>
        /// Calls a method and returns a boolean reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Returns result as boolean.</returns>
		public bool GetBooleanMethod(string name, object argument)
		{
			try
			{
				return bool.Parse(GetMethod(name, argument).ToString());
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Calls a method and returns a boolean reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Returns result as boolean.</returns>
		public bool GetBooleanMethod(string name, params object[] arguments)
		{
			try
			{
				return bool.Parse(GetMethod(name, arguments).ToString());
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Calls a method and returns an integer reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Returns result as integer.</returns>
		public int GetIntegerMethod(string name)
		{
			try
			{
				// int.Parse uses the current culture and rejects fractions and values outside the
				// int range. For example "3000000000" overflows and "2.5" fails, and both give 0.
				// A failed call also gives 0, indistinguishable from a real zero.
				return int.Parse(GetMethod(name).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an integer reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Returns result as integer.</returns>
		public int GetIntegerMethod(string name, object argument)
		{
			try
			{
				return int.Parse(GetMethod(name, argument).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an integer reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Returns result as integer.</returns>
		public int GetIntegerMethod(string name, params object[] arguments)
		{
			try
			{
				return int.Parse(GetMethod(name, arguments).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an short reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Returns result as short.</returns>
		public short GetShortMethod(string name)
		{
			try
			{
				// short.Parse accepts only -32768 to 32767, so a result such as 40000 overflows
				// and gives 0.
				return short.Parse(GetMethod(name).ToString());
			}
			catch
			{
				return 0;
			}
		}
        /// <summary>
        /// Calls a method and returns an short reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Returns result as short.</returns>
		public short GetShortMethod(string name, object argument)
		{
			try
			{
				return short.Parse(GetMethod(name, argument).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an short reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Returns result as short.</returns>
		public short GetShortMethod(string name, object[] arguments)
		{
			try
			{
				return short.Parse(GetMethod(name, arguments).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an long reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Returns result as long.</returns>
		public long GetLongMethod(string name)
		{
			try
			{
				// A result that cannot be parsed as a long, or a null result, gives 0.
				return long.Parse(GetMethod(name).ToString());
			}
			catch
			{
				return 0;
			}
		}
        /// <summary>
        /// Calls a method and returns an long reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Returns result as long.</returns>
		public long GetLongMethod(string name, object argument)
		{
			try
			{
				return long.Parse(GetMethod(name, argument).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Calls a method and returns an long reporesentetion of the result.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Returns result as long.</returns>
		public long GetLongMethod(string name, object[] arguments)
		{
			try
			{
				return long.Parse(GetMethod(name, arguments).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Returns the value of a property as a boolean.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>Value os the property.</returns>
		public bool GetBooleanProperty(string name)
		{
			try
			{
				// The same rule as GetBooleanMethod applies: only "True" or "False" text parses,
				// and anything else, including a missing property, gives false.
				return bool.Parse(GetProperty(name).ToString());
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Returns the value of a property as a string.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>Value os the property.</returns>
        public string GetStringProperty(string name)
        {
            try
            {
                // A null property value returns an empty string before ToString is reached.
                object res = GetProperty(name);
                if (res == null) return string.Empty;
                // The property is read a second time here, so the target is called twice. A value
                // that changes between reads, or a read that fails on the second call, affects
                // what is returned.
                return GetProperty(name).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Returns the value of a property as an integer.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>Value os the property.</returns>
        public int GetIntegerProperty(string name)
		{
			try
			{
				return int.Parse(GetProperty(name).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Returns the value of a property as a short.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>Value os the property.</returns>
        public short GetShortProperty(string name)
		{
			try
			{
				return short.Parse(GetProperty(name).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Returns the value of a property as a long.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>Value os the property.</returns>
        public long GetLongProperty(string name)
		{
			try
			{
				return long.Parse(GetProperty(name).ToString());
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Returns the object itself.
        /// </summary>
        /// <returns>The object itself.</returns>
        public object GetUnderlyingObject()
        {
            // This returns the wrapped object as given to the constructor, and may be null.
            return oLocalInterface;
        }

        /// <summary>
        /// Calls a method and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <returns>Object returned from the method.</returns>
        public object GetObjectMethod(string name)
        {
            try
            {
                // GetMethod already returns null on failure, so this catch and GetMethod's give
                // the same result.
                return GetMethod(name);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Calls a method and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="argument">Argument for the method</param>
        /// <returns>Object returned from the method.</returns>
        public object GetObjectMethod(string name, object argument)
        {
            try
            {
                // The argument is wrapped in a one-element array the same way as in
                // GetMethod(name, argument).
                object[] arg = new object[] {argument};
                return GetMethod(name, arg);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Calls a method and returns an object.
        /// </summary>
        /// <param name="name">Method name.</param>
        /// <param name="arguments">Arguments for the method</param>
        /// <returns>Object returned from the method.</returns>
        public object GetObjectMethod(string name, object[] arguments)
        {
            try
            {
                return GetMethod(name, arguments);
            }
            catch
            {
                return null;
            }
        }
    }


}
