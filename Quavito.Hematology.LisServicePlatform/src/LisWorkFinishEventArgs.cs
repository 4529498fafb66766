/*
 * Reports the outcome of one posted result or query to WorkFinished handlers. LisClientProxy sets
 * IsQury true for Cmd tasks and false for Evt tasks, passes the task's error code as Result and
 * the accepted response object as ResultData.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.LisServicePlatform
{
       public  class LisWorkFinishEventArgs : EventArgs
        {
              /// <summary>
              /// resultdata is set only for a query whose response was accepted, so it stays null
              /// for Evt tasks. errorDetail holds an exception message or a LisOptException detail,
              /// or null.
              /// </summary>
              public LisWorkFinishEventArgs(bool isQuery, object postValue,  LisErrorCode result,
                     object resultdata, object errorDetail)
              {
                     this.IsQury = isQuery;
                     this.PostValue = postValue;
                     this.Result = result;
                     this.ResultData = resultdata;
                     this.ErrorDetail = errorDetail;
              }
       
              public bool IsQury { get; internal set; }
              public object PostValue { get; internal set; }
              public LisErrorCode Result { get; internal set; }
              public object ResultData { get; internal set; }
              public object ErrorDetail { get; internal set; }
       }
}
