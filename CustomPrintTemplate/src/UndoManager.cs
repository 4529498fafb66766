/*
 * Undo and redo history over a GraphicsList. Commands are added after they have been applied; Undo
 * steps back through them and Redo steps forward. Adding a command drops any undone ones.
 * CommandChangeState records clones of the selected objects before and after a change, and
 * restores either set by replacing canvas objects with the same UniqueID.
 */
using System.Collections.Generic;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 撤销/重做历史：nextUndo指向下一个可撤销的命令
    /// </summary>
    class UndoManager
    {
        private readonly GraphicsList graphicsList;
        private readonly List<Command> historyList = new List<Command>();
        /// <summary>
        /// Index of the last applied command, -1 when nothing can be undone; with 3 commands and
        /// two undone it is 0, so Undo runs command 0 and Redo runs command 1.
        /// </summary>
        private int nextUndo = -1;

        public UndoManager(GraphicsList graphicsList)
        {
            this.graphicsList = graphicsList;
        }

        public bool CanUndo
        {
            get { return nextUndo >= 0 && nextUndo < historyList.Count; }
        }

        public bool CanRedo
        {
            get { return nextUndo + 1 < historyList.Count; }
        }

        public void ClearHistory()
        {
            historyList.Clear();
            nextUndo = -1;
        }

        /// <summary>
        /// 新命令加入时丢弃已撤销、尚未重做的命令
        /// </summary>
        public void AddCommandToHistory(Command command)
        {
            // With 5 commands and nextUndo 1, entries 2 to 4 are removed (count 5-1-1 = 3) and the
            // new command becomes index 2.
            if (nextUndo + 1 < historyList.Count)
            {
                historyList.RemoveRange(nextUndo + 1, historyList.Count - nextUndo - 1);
            }
            historyList.Add(command);
            nextUndo = historyList.Count - 1;
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            // The command runs before the index moves, so if it throws, the index stays where it
            // was.
            historyList[nextUndo].Undo(graphicsList);
            nextUndo--;
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            historyList[nextUndo + 1].Redo(graphicsList);
            nextUndo++;
        }
    }

    /// <summary>
    /// 选中对象在移动或改变大小前后的状态，按UniqueID替换
    /// </summary>
    class CommandChangeState : Command
    {
        /// <summary>
        /// Holds clones rather than the canvas objects themselves.
        /// </summary>
        private List<DrawObject> listBefore;
        private List<DrawObject> listAfter;

        /// <summary>
        /// Must be built before the change, with NewState called after it; until NewState runs,
        /// Redo does nothing.
        /// </summary>
        public CommandChangeState(GraphicsList graphicsList)
        {
            listBefore = FillList(graphicsList);
        }

        public void NewState(GraphicsList graphicsList)
        {
            listAfter = FillList(graphicsList);
        }

        public override void Undo(GraphicsList list)
        {
            ReplaceObjects(list, listBefore);
        }

        public override void Redo(GraphicsList list)
        {
            ReplaceObjects(list, listAfter);
        }

        private static void ReplaceObjects(GraphicsList graphicsList, List<DrawObject> list)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < graphicsList.Count; i++)
            {
                // Objects are matched by UniqueID: canvas objects without a match are left alone,
                // and recorded objects no longer on the canvas are not re-added.
                DrawObject replacement = list.Find(o => o.UniqueID == graphicsList[i].UniqueID);
                if (replacement != null)
                {
                    // A fresh clone each time, so the stored state can serve repeated undo and
                    // redo.
                    graphicsList.Replace(i, replacement.Clone(true));
                }
            }
        }

        private static List<DrawObject> FillList(GraphicsList graphicsList)
        {
            List<DrawObject> list = new List<DrawObject>();
            foreach (DrawObject obj in graphicsList.Selection)
            {
                list.Add(obj.Clone(true));
            }
            return list;
        }
    }
}
