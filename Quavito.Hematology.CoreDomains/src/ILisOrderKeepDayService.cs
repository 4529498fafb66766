/*
 * Exposes the current LIS order keep day and signals when the work day changes.
 */
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILisOrderKeepDayService
    {
        event EventHandler WorkDayChanged;
        LisOrderKeepDay CurrentLisOrderKeepDay { get; }

    }
}
