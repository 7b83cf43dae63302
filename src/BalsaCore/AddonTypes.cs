/*
 * Marker attributes for addon classes and for their init and finalize methods. The method
 * attributes carry an AddonInvokeTime value.
 */
using System;

namespace BalsaCore
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class BalsaAddonAttribute : Attribute
    {
			
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class BalsaAddonInit : Attribute
    {
        public AddonInvokeTime invokeTime;
    }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class BalsaAddonFinalize : Attribute
	{
		public AddonInvokeTime invokeTime;
	}
}
