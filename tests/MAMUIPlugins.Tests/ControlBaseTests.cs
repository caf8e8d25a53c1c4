/*
 * Checks MAMUIControl and MAMUIAssetDetailsControl through TestView, a details view with one text
 * box that exposes the protected error panel, the menu notification and the drag-and-drop
 * handlers. The focus test builds a form holding the view and an outside text box, then records
 * the events the view raises as focus moves. The error panel test drives ShowErrorPanel and
 * HideErrorPanel through the interface. The drop test passes payloads through SelriRen's data
 * object and drop target and collects what the static OnGotAssetDrop event delivers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.Metadata;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The base behaviour that the plug-in controls rest on: focus and menu events for the host's
    /// menu bar, the error panel over a details view, and an asset dropped on a details view.
    /// </summary>
    public class ControlBaseTests
    {
        /// <summary>A details view with one child, as the plug-ins build them.</summary>
        private class TestView : MAMUIAssetDetailsControl
        {
            /// <summary>
            /// Docked inside the view, it gives focus a target there, so focus entering it makes
            /// the view report itself active.
            /// </summary>
            public readonly TextBox Inner = new TextBox();

            public TestView()
            {
                Inner.Dock = DockStyle.Top;
                Controls.Add(Inner);
                AllowDrop = true;
            }

            public Control ErrorPanel { get { return m_ErrorPanel; } }

            public void ChangeMenu() { NotifyMenuUpdate(); }

            /// <summary>
            /// Runs one drag and drop by hand. SelriRen's target sees the enter and the drop, and
            /// between those steps the view's own OnDragEnter and OnDragDrop run with the same
            /// DragEventArgs. The effect starts at None, so the returned value is whatever the
            /// view's drag-enter handling chose.
            /// </summary>
            public DragDropEffects Drop(object data)
            {
                // The data travels as the plug-ins send it: in SelriRen's data object, through
                // SelriRen's drop target on this window.
                SelriRen.ExtendedDataObject obj = new SelriRen.ExtendedDataObject();
                obj.SetData(data);
                // Reading Handle creates the window if it does not exist yet; the using disposes
                // the target after the drop.
                using (SelriRen.DropTarget target = new SelriRen.DropTarget(Handle))
                {
                    DragEventArgs e = new DragEventArgs(obj, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                    target.DragEnter(System.Drawing.Point.Empty, e.AllowedEffect, obj);
                    OnDragEnter(e);
                    target.Drop(System.Drawing.Point.Empty, e.Effect, obj);
                    OnDragDrop(e);
                    return e.Effect;
                }
            }
        }

        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            do { Application.DoEvents(); Thread.Sleep(10); } while (!done() && DateTime.Now < end);
        }

        [Fact]
        public void FocusAndMenuChangesAreReportedWithTheControlAsSender()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                List<string> events = new List<string>();
                using (Form form = new Form())
                {
                    TestView view = new TestView();
                    TextBox outside = new TextBox();
                    outside.Dock = DockStyle.Bottom;
                    view.Dock = DockStyle.Fill;
                    form.Controls.Add(view);
                    form.Controls.Add(outside);
                    view.OnControlIsActive += s => events.Add("active:" + (s == view));
                    view.OnControlIsInactive += s => events.Add("inactive:" + (s == view));
                    view.OnMenuUpdate += s => events.Add("menu:" + (s == view));

                    form.Show();
                    // Focus starts outside the view and the events this causes are cleared, so
                    // only the moves below are recorded.
                    form.ActiveControl = outside;
                    PumpUntil(() => outside.Focused || form.ActiveControl == outside);
                    events.Clear();

                    form.ActiveControl = view.Inner;
                    // Each wait lasts until the previous move's event has arrived, which fixes the
                    // order as active, inactive, menu.
                    PumpUntil(() => events.Count > 0);
                    form.ActiveControl = outside;
                    PumpUntil(() => events.Count > 1);
                    view.ChangeMenu();
                }
                // This is checked after the form is disposed, so disposal must add no events;
                // every event carried the view itself as sender.
                Assert.Equal(new[] { "active:True", "inactive:True", "menu:True" }, events);
            });

            // A plain control, outside the UI thread, has no menu groups and no items even when
            // asked for all of them. All already holds every other flag, so OR-ing them in leaves
            // it unchanged.
            MAMUIControl plain = new MAMUIControl();
            Assert.Equal(MenuGroups.None, plain.GetAvailableMenuGroups());
            Assert.Empty(plain.GetMenuItems(MenuGroups.All));
            Assert.Equal(MenuGroups.All, MenuGroups.All | MenuGroups.AssetListViewModeGroup | MenuGroups.File);
        }

        [Fact]
        public void ErrorPanelCoversTheViewUntilHidden()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (TestView view = new TestView())
                {
                    IMAMUIAssetDetailsControl details = view;
                    // The panel is built only on the first ShowErrorPanel.
                    Assert.Null(view.ErrorPanel);

                    details.ShowErrorPanel("Physical asset not available");
                    // Index 0 of Controls is the front of the z-order, so the panel, docked to
                    // fill, lies over the text box; its first child carries the message.
                    Assert.Same(view.ErrorPanel, view.Controls[0]);
                    Assert.Equal(DockStyle.Fill, view.ErrorPanel.Dock);
                    Assert.Equal("Physical asset not available", view.ErrorPanel.Controls[0].Text);

                    details.ShowErrorPanel("Item was deleted");
                    // A second call reuses the one panel: there are still two controls, and only
                    // the text is replaced.
                    Assert.Equal(2, view.Controls.Count);
                    Assert.Equal("Item was deleted", view.ErrorPanel.Controls[0].Text);

                    details.HideErrorPanel();
                    Assert.False(view.Controls.Contains(view.ErrorPanel));
                    // Hiding a panel that is already hidden must not throw.
                    details.HideErrorPanel();

                    details.ShowErrorPanel("again");
                    // When shown again, the removed panel goes back to the front.
                    Assert.Same(view.ErrorPanel, view.Controls[0]);
                }
            });
        }

        [Fact]
        public void DropOfOneAssetThroughSelriRenRaisesOnGotAssetDrop()
        {
            List<object> dropped = new List<object>();
            MAMUIAssetDetailsControl.GotAssetDrop handler = a => dropped.Add(a);
            // The event is static, so the handler is removed in finally; if it were left in place
            // it would collect drops from any later test.
            MAMUIAssetDetailsControl.OnGotAssetDrop += handler;
            try
            {
                SharedServicesHost.OnUiThread(() =>
                {
                    using (TestView view = new TestView())
                    {
                        LogicalAsset logical = new LogicalAsset();
                        AssetInfo physical = new AssetInfo();
                        Assert.Equal(DragDropEffects.Move, view.Drop(new LogicalAsset[] { logical }));
                        Assert.Equal(DragDropEffects.Move, view.Drop(new AssetInfo[] { physical }));
                        // Only a single asset is taken. An array of two logical assets, or plain
                        // text, gets None and raises nothing, so dropped ends with just logical
                        // and physical, in drop order.
                        Assert.Equal(DragDropEffects.None, view.Drop(new LogicalAsset[] { logical, logical }));
                        Assert.Equal(DragDropEffects.None, view.Drop("text"));
                        Assert.Equal(new object[] { logical, physical }, dropped);
                    }
                });
            }
            finally
            {
                MAMUIAssetDetailsControl.OnGotAssetDrop -= handler;
            }
        }
    }
}
