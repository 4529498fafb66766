/*
 * Declares the WCF form of IGroupQualityManageApp, with a client id added before each method's
 * parameters.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
	using Quavito.Hematology.ServiceObservation;

	[ServiceContract(Namespace = "http://labcenter.example/", Name = "GroupQualityManageDispatcher")]
	public interface IGroupQualityManageDispatcher
	{
		[OperationContract]
		bool SetCurrentInstrument(string clientid, string serial);

		/// <summary>
		/// Declared as IEnumerable here but as List in IGroupQualityManageApp; WCF serializes the
		/// value as a collection when the call returns.
		/// </summary>
		[OperationContract]
		IEnumerable<GroupInfo> GetLabGroups(string clientid);

		[OperationContract]
		GroupSdiStatModel GetGroupSdiStat(string clientid, string lotNo, string groupId);
		[OperationContract]
		bool PollGroupSdiStat(string clientid, string lotNo, string groupId, string oldVer);

		[OperationContract]
		GroupPiStatModel GetGroupPreciseStat(string clientid, Quavito.Hematology.CommonTypes.QCMaterialLevel level, string groupId);
		[OperationContract]
		bool PollGroupPiStat(string clientid, Quavito.Hematology.CommonTypes.QCMaterialLevel level, string groupId, string oldVer);
	}
}
