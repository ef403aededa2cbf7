/*
 * Attaches an ActionName string to a class; the attribute may be applied to classes only.
 */
using System;
namespace TALDAVEL.Framework.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PathAttribute: Attribute
    {
        public PathAttribute(string _actionName)
        {
            ActionName = _actionName;
        }

        public string ActionName { get; set; }
    }
}
