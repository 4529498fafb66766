/*
 * Delegate that builds or returns an object for a given key.
 */
using Quavito.Hematology.LabXpertServices;
using System.Data.Common;

namespace LabXpertDmuClient
{
    public delegate object BuildObjectHandler(object key);
}
