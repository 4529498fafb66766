/*
 * Provides undo/redo commands for edits to a GraphicsList, plus a clipboard of cloned draw
 * objects. Each command stores clones taken when it is built and replays them against whatever
 * list is passed in. Adds and pastes are undone by removal, and deletes are undone by re-adding
 * the stored clones. Delete and paste removal match items by UniqueID rather than by reference.
 * Loops over the list run from the last index down, so RemoveAt does not shift entries still to be
 * visited.
 */
using System.Collections.Generic;

using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    abstract class Command
    {
        public abstract void Undo(GraphicsList list);
        public abstract void Redo(GraphicsList list);
    }

    class CommandAdd : Command
    {
        public CommandAdd(DrawObject drawObject)
        {
            this.drawObject = drawObject.Clone(true);
        }

        public override void Undo(GraphicsList list)
        {
            // This relies on the stored object still being the last one added, which holds when
            // commands are undone in reverse order with nothing added in between.
            list.DeleteLastAddedObject();
        }
        public override void Redo(GraphicsList list)
        {
            list.UnselectAll();
            // The same stored clone instance is added again on each redo.
            list.Add(drawObject);
        }
        DrawObject drawObject;
    }

    class CommandDelete : Command
    {
        public CommandDelete(GraphicsList graphicsList)
        {
            cloneList = new List<DrawObject>();
            // The selection is captured at construction, so the command must be built while the
            // objects are still selected and present.
            foreach (DrawObject dwItem in graphicsList.Selection)             
                cloneList.Add(dwItem.Clone(true));            
        }
        public override void Undo(GraphicsList list)
        {
            list.UnselectAll();
            // Restored objects are appended at the end of the list, not at their former indexes.
            foreach (DrawObject dwItem in cloneList)
                list.Add(dwItem);            
        }
        public override void Redo(GraphicsList list)
        {
            int count = list.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                bool deleteFlag = false;
                DrawObject listItem = list[i];
                foreach (DrawObject dwItem in cloneList)
                {
                    if (listItem.UniqueID == dwItem.UniqueID)
                    {
                        deleteFlag = true;
                        break;
                    }
                }
                if (deleteFlag) list.RemoveAt(i);
            }
                
        }
        
        List<DrawObject> cloneList ;
    }

    class CommandDeleteAll : Command
    {
        public CommandDeleteAll(GraphicsList graphicsList)
        {
            cloneList = new List<DrawObject>();
            int count = graphicsList.Count;
            // Clones are taken from the last index down, so for a list A, B, C the undo re-adds
            // them as C, B, A.
            for (int i = count - 1; i >= 0; --i)
            {
                cloneList.Add(graphicsList[i].Clone(true));
            }
        }
        public override void Undo(GraphicsList list)
        {
            foreach (DrawObject dwItem in cloneList)
                list.Add(dwItem);     
        }
        public override void Redo(GraphicsList list)
        {
            list.Clear();
        }

        List<DrawObject> cloneList;
    }

    class CommandPaste : Command
    {
        public CommandPaste(List<DrawObject> copyList)
        {
            pasteList = new List<DrawObject>();
            
            foreach (DrawObject dwItem in copyList)
            {
                DrawObject cloneItem = dwItem.Clone(true);
                pasteList.Add(cloneItem);

                //处理表格类型
                DrawTableProperty tableItem = cloneItem as DrawTableProperty;
                // A table's sub-objects, taken from the clone, are stored as separate entries, so
                // redo adds them and undo removes them individually.
                if (tableItem != null)
                 foreach (DrawObject subItem in tableItem.subObjs)                 
                    pasteList.Add(subItem);                
            }
        }
        public override void Undo(GraphicsList list)
        {
            list.UnselectAll();
            int count = list.Count;
            for (int i = count - 1; i >= 0; --i)
            {
                bool deleteFlag = false;
                DrawObject listItem = list[i];
                foreach (DrawObject dwItem in pasteList)
                {
                    if (listItem.UniqueID == dwItem.UniqueID)
                    {
                        deleteFlag = true;
                        break;
                    }
                }
                if (deleteFlag)                 
                    list.RemoveAt(i);
 
            }
        }
        public override void Redo(GraphicsList list)
        {
            foreach (DrawObject dwItem in pasteList)           
                list.Add(dwItem);            
        }
        
        List<DrawObject> pasteList; 
    }


    //复制管理器
    class CopyManager
    {
        private List<DrawObject> copyList = new List<DrawObject>();

        //复制对象列表
        public void CopyObjs(GraphicsList graphicsList)
        {
            copyList.Clear();
            foreach (DrawObject dwItem in graphicsList.Selection)            
                copyList.Add(dwItem.Clone(false));
            
        }

        public List<DrawObject> GetCopyObjes()
        {
            // Each call clones the stored copies again instead of handing out copyList itself, so
            // the clipboard contents stay unchanged by what callers do with the result.
            List<DrawObject> pasteList = new List<DrawObject>();          
            pasteList.Clear();
            foreach (DrawObject dwItem in copyList)            
                pasteList.Add(dwItem.Clone(false));            
            return pasteList;
        }
    }
}
