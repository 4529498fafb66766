using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Query takes an untyped id, while the entities use string identifiers.
  /// </summary>
  public interface IRefRangeRepository {
    //Get all ref range from database
    IRefRange[] QueryAll();

    //Query ref range by its identifier
    IRefRange Query(object id);
    
    //Update ref range information into database
    bool Update(IRefRange refRange);
  }
}
