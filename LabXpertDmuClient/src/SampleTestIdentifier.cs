/*
 * Holds a sample identifier and a test identifier as one value for use as a key, such as a cache
 * key. Two instances are equal when both strings match, so separately built objects for the same
 * sample and test find the same entry. The hash is taken from the two strings joined together.
 */
using System;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
  public class SampleTestIdentifier : IEquatable<SampleTestIdentifier>
  {

    public string SampleIdentifier
    {
      get
      {
        return this.sampleIdentifier;
      }
    }
    public string TestIdentifier
    {
      get
      {
        return this.testIdentifier;
      }
    }

    public SampleTestIdentifier(String sampleID, String testID)
    {
      this.sampleIdentifier = sampleID;
      this.testIdentifier = testID;
    }

    public static bool operator ==(SampleTestIdentifier obj1, SampleTestIdentifier obj2)
    {
      return ObjectHelper.Equals<SampleTestIdentifier>(obj1, obj2);
    }
    public static bool operator !=(SampleTestIdentifier obj1, SampleTestIdentifier obj2)
    {
      return !ObjectHelper.Equals<SampleTestIdentifier>(obj1, obj2);
    }

    /// <summary>
    /// A null argument gives false; otherwise both strings are compared by value with string ==, so
    /// a null identifier only matches another null.
    /// </summary>
    public bool Equals(SampleTestIdentifier other)
    {
      if (Object.ReferenceEquals(other, null))
      {
        return false;
      }

      return this.SampleIdentifier == other.SampleIdentifier && this.TestIdentifier == other.TestIdentifier;
    }

    public override bool Equals(object obj)
    {
      return this.Equals(obj as SampleTestIdentifier);
    }

    public override int GetHashCode()
    {
      // For ("S1", "T2") the mark is "S1T2". Concatenating two nulls or empties yields "", which
      // hashes to 0. ("ab", "c") and ("a", "bc") share a hash but are not equal.
      string mark = this.sampleIdentifier + this.testIdentifier;

      return !string.IsNullOrEmpty(mark) ? mark.GetHashCode() : 0;
    }

    private String sampleIdentifier = String.Empty;
    private String testIdentifier = String.Empty;
  }
}
