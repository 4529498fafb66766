/*
 * The pointer tool, which on mouse down chooses one of three gestures: resizing a selected object
 * by its handle, moving objects hit by their body, or drawing a net selection over empty space.
 * Each position is kept twice. lastPoint and startPoint hold PixToMm-converted values taken after
 * BackTrackMouse and are used for object geometry. rectStartPoint and rectLastPoint hold raw
 * control pixels for the dashed frame drawn with ControlPaint.DrawReversibleFrame. OnMouseMove and
 * OnMouseUp rely on the state that OnMouseDown sets, so the calls must come as down, move, up.
 * Mouse up finishes the selection, normalises a resized object and records an undo command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolPointer : Tool
    {
        /// <summary>
        /// None means no gesture has been chosen yet. Mouse down always leaves one of the other
        /// three modes set.
        /// </summary>
        private enum SelectionMode
        {
            None,
            NetSelection,
            Move,
            Size
        }

        // On starting a drag, the current pointer position is stored here.
        // Later it will be used to calculate the size of the movement.
        Point lastPoint = new Point(0,0);
        /// <summary>
        /// Converted anchor of the drag. On mouse up it forms, with lastPoint, the rectangle passed
        /// to SelectInRectangle.
        /// </summary>
        Point startPoint = new Point(0, 0);
        /// <summary>
        /// Pixel corners of the net-selection frame. A reversible frame is erased only by drawing
        /// it again over the exact same screen rectangle, so the old corner must be kept.
        /// </summary>
        Point rectLastPoint = new Point(0, 0);
        Point rectStartPoint = new Point(0, 0);

        SelectionMode selectMode;

        // The object being resized.
        DrawObject resizedObject;
        /// <summary>
        /// The handle number returned by HitTest, cast to HandlePosition. It only has meaning while
        /// resizedObject is not null.
        /// </summary>
        HandlePosition resizedObjectHandle;

        // For undo/redo
        CommandChangeState commandChangeState;

        /// <summary>
        /// Set by any mouse move after mouse down. An undo command is recorded only when it is
        /// true, so a plain click adds nothing to the history.
        /// </summary>
        private Boolean wasMove = false;

        public ToolPointer()
        {
         }
       
        /// <summary>
        /// Hit testing has a fixed priority: handles of the already selected objects first, then
        /// the body of any object, and net selection only if nothing was hit.
        /// </summary>
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            commandChangeState = null;
            wasMove = false;
            selectMode = SelectionMode.None;

            // Hit test a selected object.
            Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
            foreach (DrawObject obj in drawArea.GraphicsList.Selection)
            {
                // As used here, a positive result is a handle number, 0 means the body was hit,
                // and any other value counts as a miss.
                int handle = obj.HitTest(mouseMmPoint);
                if (handle > 0)
                {
                    selectMode = SelectionMode.Size;

                    resizedObject = obj;
                    resizedObjectHandle = (HandlePosition)handle;

                    // Resizing narrows the selection to the grabbed object, so only that object
                    // changes.
                    drawArea.GraphicsList.UnselectAll();
                    obj.IsSelected = true;
                    drawArea.GraphicsList.LastSelected = obj;

                    // Captures the state before the change. On mouse up, NewState adds the state
                    // after it, and the command goes into the history.
                    commandChangeState = new CommandChangeState(drawArea.GraphicsList);
                    break;
                }
            }

            // Didn't hit a selected object, try all others.
            if (selectMode == SelectionMode.None)
            {
                int count = drawArea.GraphicsList.Count;
                DrawObject selectedObj = null;
                // Scanning from index 0 finds the topmost object under the cursor, which matches
                // the order Draw paints in.
                for (int i = 0; i < count; i++)
                {
                    if (drawArea.GraphicsList[i].HitTest(mouseMmPoint) == 0)
                    {
                        selectedObj = drawArea.GraphicsList[i];
                        break;
                    }
                }

                if (selectedObj != null)
                {
                    selectMode = SelectionMode.Move;

                    // Without Ctrl, clicking an unselected object replaces the selection. Clicking
                    // an object that is already selected keeps the group, so all of it moves
                    // together. With Ctrl held, the object is added to the selection.
                    if ((Control.ModifierKeys & Keys.Control) == 0 && !selectedObj.IsSelected)
                        drawArea.GraphicsList.UnselectAll();

                    selectedObj.IsSelected = true;
                    drawArea.GraphicsList.LastSelected = selectedObj;

                    commandChangeState = new CommandChangeState(drawArea.GraphicsList);

                    // When the objects are selected and the use dragging the handle, the cursor
                    // will change to the cursor associated to the handle. When the mouse button is 
                    // released, the cursor is changed back to SizeAll (for the objects) or Default (for the handles).
                    drawArea.Cursor = Cursors.SizeAll;
                }
            }

            // Didnt hit anything , start a net selection.
            if (selectMode == SelectionMode.None)
            {
                if ((Control.ModifierKeys & Keys.Control) == 0)
                    drawArea.GraphicsList.UnselectAll();

                // Nothing was hit, so there is no last selected object.
                selectMode = SelectionMode.NetSelection;
                drawArea.GraphicsList.LastSelected = null;
            }

            lastPoint.X = UnitChange.PixToMmX(mousePoint.X);
            lastPoint.Y = UnitChange.PixToMmY(mousePoint.Y);

            startPoint.X = UnitChange.PixToMmX(mousePoint.X);
            startPoint.Y = UnitChange.PixToMmY(mousePoint.Y);

            rectLastPoint.X = e.X;
            rectLastPoint.Y = e.Y;

            rectStartPoint.X = e.X;
            rectStartPoint.Y = e.Y;

            // Capturing the mouse keeps move and up events coming to this control even when the
            // pointer leaves it.
            drawArea.Capture = true;

            // The repaint must come before the frame is drawn. Drawing the frame first would let
            // the repaint wipe it, and the next reversible draw would then paint a frame instead
            // of erasing one. At this point both corners are equal, so the frame starts empty.
            drawArea.Refresh();
            if (selectMode == SelectionMode.NetSelection)
            {
                ControlPaint.DrawReversibleFrame(drawArea.RectangleToScreen(DrawTextRect.GetNormalizedRectangleNoChangeUnit(rectStartPoint, rectLastPoint)), Color.Black, FrameStyle.Dashed);
            }
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
            Point oldPosition = rectLastPoint;
            Point curPosition = new Point(e.X, e.Y);

            wasMove = true;

            if (e.Button == MouseButtons.None)
            {
                // Just hit test to determine the mouse cursor shape...
                Cursor cursor = null;
                // With no button held, the cursor shape comes from the first object in list order
                // whose handle is under the pointer, checking every object and not just the
                // selected ones.
                for (int i = 0; i < drawArea.GraphicsList.Count; i++)
                {
                    int handle = drawArea.GraphicsList[i].HitTest(mouseMmPoint);
                    if (handle > 0)
                    {
                        cursor = drawArea.GraphicsList[i].GetHandleCursor((HandlePosition)handle);
                        break;
                    }
                }

                // Didn't hit, so use the default cursor.
                if (cursor == null)
                    cursor = Cursors.Default;

                drawArea.Cursor = cursor;
            }

            // Get the delta from last position.
            // Save current position without zoom.
            else if (e.Button == MouseButtons.Left)
            {
                // The delta since the previous move, in converted units. Example: if lastPoint.X
                // is 10 and the pointer converts to 13, dx is 3, and every selected object moves
                // by 3.
                int dx = UnitChange.PixToMmX(mousePoint.X) - lastPoint.X;
                int dy = UnitChange.PixToMmY(mousePoint.Y) - lastPoint.Y;

                lastPoint.X = UnitChange.PixToMmX(mousePoint.X);
                lastPoint.Y = UnitChange.PixToMmY(mousePoint.Y);

                rectLastPoint.X = e.X;
                rectLastPoint.Y = e.Y;

                if ((selectMode == SelectionMode.Size) && (resizedObject != null))
                {
                    // A resize moves the handle to the absolute pointer position, so the delta is
                    // not used here.
                    resizedObject.MoveHandleTo(mouseMmPoint, resizedObjectHandle);

                    drawArea.SetDirty();
                    drawArea.Refresh();
                }

                else if (selectMode == SelectionMode.Move)
                {
                    foreach (DrawObject obj in drawArea.GraphicsList.Selection)
                    {
                        obj.Move(dx, dy);
                    }

                    drawArea.Cursor = Cursors.SizeAll;
                    drawArea.SetDirty();
                    drawArea.Refresh();
                }
            
                else if (selectMode == SelectionMode.NetSelection)
                {
                    // The first call erases the frame at its previous position and the second
                    // draws it at the new one.
                    ControlPaint.DrawReversibleFrame(drawArea.RectangleToScreen(DrawTextRect.GetNormalizedRectangleNoChangeUnit(rectStartPoint, oldPosition)), Color.Black, FrameStyle.Dashed);
                    ControlPaint.DrawReversibleFrame(drawArea.RectangleToScreen(DrawTextRect.GetNormalizedRectangleNoChangeUnit(rectStartPoint, curPosition)), Color.Black, FrameStyle.Dashed);
                }
            }

        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            // Erases the last frame drawn, then selects using the converted rectangle from
            // startPoint to lastPoint, not the pixel one.
            if (selectMode == SelectionMode.NetSelection)
            {
                ControlPaint.DrawReversibleFrame(drawArea.RectangleToScreen(DrawTextRect.GetNormalizedRectangleNoChangeUnit(rectStartPoint, rectLastPoint)), Color.Black, FrameStyle.Dashed);
                drawArea.GraphicsList.SelectInRectangle(DrawTextRect.NormalizedRectNoChangeUnit(startPoint.X, startPoint.Y, lastPoint.X, lastPoint.Y));
                selectMode = SelectionMode.None;
            }

            if (resizedObject != null)
            {
                // The resize may have dragged a handle past the opposite side, so the object is
                // normalised. A table also resizes its cells so they follow the new bounds.
                resizedObject.Normalize();

                // To Resize all sub cells in table when resize table
                DrawTableProperty tableProp = resizedObject as DrawTableProperty;
                if (tableProp != null)
                    tableProp.ResizeSubCells();

                resizedObject = null;
            }

            drawArea.Capture = false;
            drawArea.Refresh();

            // The undo command is recorded only if the mouse moved. If it did not, the command is
            // simply dropped when the next mouse down resets it.
            if (commandChangeState != null)
            {
                if (wasMove)
                {
                    commandChangeState.NewState(drawArea.GraphicsList);
                    drawArea.AddCommandToHistory(commandChangeState);
                    commandChangeState = null;
                }
            }

            // Brings both stored points in line with where the mouse was released.
            Point mousePoint = drawArea.BackTrackMouse(e.Location);
            lastPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
            rectLastPoint = new Point(e.X, e.Y);
        }

    }
}
