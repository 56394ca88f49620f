/*
 * Marks a property with a fixed maximum length, given once to the constructor and read back
 * through a get-only property.
 */
using System;

using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    [AttributeUsage( AttributeTargets.Property )]
    sealed class MaxLengthAttribute : Attribute {
        /// <summary>
        /// Only the constructor assigns it, so it never changes afterwards.
        /// </summary>
        int maxLength;
        public int MaxLength {
            get {
                return maxLength;
            }
        }
        public MaxLengthAttribute(int maxLength) {
            this.maxLength = maxLength;
        }		
    }	
}
