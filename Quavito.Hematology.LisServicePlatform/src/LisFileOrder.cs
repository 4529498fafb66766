/*
 * Queues file orders in two stages. New orders wait in a pending list, and PrepareCurrentOrder
 * moves them in batches of at most ten into a current list, which callers trim with
 * RemoveCurrentFileOrder. FindPath searches pending orders before current ones and returns null
 * when neither holds the path.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System.Collections.Generic;

    public class LisFileOrder
    {
        private const int onceOrderSize = 10;

        List<FileOrderInfo> fileOrders = new List<FileOrderInfo>();

        List<FileOrderInfo> currentFileOrders = new List<FileOrderInfo>();

        public LisFileOrder()
        {
        }

        public int CurrentFileOrdersSize
        {
            get
            {
                return this.currentFileOrders.Count;
            }
        }

        public int FileOrderSize
        {
            get
            {
                return this.fileOrders.Count;
            }
        }

        public FileOrderInfo FindPath(string path)
        {
            FileOrderInfo findOrder = this.fileOrders.Find(n => n.Path == path);
            if (findOrder == null)
            {
                findOrder = this.currentFileOrders.Find(n => n.Path == path);
            }

            return findOrder;
        }

        public List<FileOrderInfo> PrepareCurrentOrder()
        {
            // With 25 pending and none current, one call moves the first 10, leaving 15 pending
            // and 10 current; current orders that are not removed pile up across calls.
            int count = this.fileOrders.Count > onceOrderSize ? onceOrderSize : this.fileOrders.Count;
            if (count > 0)
            {
                List<FileOrderInfo> list = this.fileOrders.GetRange(0, count);
                this.currentFileOrders.AddRange(list);
                // Remove matches by reference, since FileOrderInfo does not override Equals.
                list.ForEach(n => this.fileOrders.Remove(n));
            }

            // Returns the live list field, not a copy.
            return this.currentFileOrders;
        }

        public void AddFileOrder(FileOrderInfo order)
        {
            this.fileOrders.Add(order);
        }

        public void RemoveCurrentFileOrder(FileOrderInfo order)
        {
            this.currentFileOrders.Remove(order);
        }
    }
}
