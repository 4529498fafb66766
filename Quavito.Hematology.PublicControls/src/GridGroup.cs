/*
 * Holds a group's expanded flag and identifier and copies both into a new object through Clone;
 * the identifier string is shared between the copies, but strings cannot be changed in place.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    public class GridGroup:IGridGroup,ICloneable
    {
        private bool expanded;

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; }
        }
        private string identifier;

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// Clone always builds a plain GridGroup, so a subclass has to override it to return its
        /// own type and copy its own fields.
        /// </summary>
        public virtual object Clone()
        {
            GridGroup group = new GridGroup();
            group.expanded = expanded;
            group.identifier = identifier;
            return group;
        }
    }
}
