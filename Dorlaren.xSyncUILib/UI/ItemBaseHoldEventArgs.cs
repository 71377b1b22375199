/*
 * Defines hold event arguments carrying a read-only IsPointer flag fixed at construction, and a
 * pointer-down callback interface taking WPF coordinates and the hit element.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Dorlaren.xSyncUILib.UI
{
    public class ItemBaseHoldEventArgs : EventArgs
    {
        public bool IsPointer
        {
            get;
            private set;
        }

        public ItemBaseHoldEventArgs(bool isPointer)
        {
            this.IsPointer = isPointer;
        }
    }
}

/// <summary>
///  Interfaceの宣言
/// </summary>
namespace QualaTo.xSyncClassroom.Common.Utility
{
    public interface IWMPointerProc
    {
        bool PointerDownProc(double wpfX, double wpfY, DependencyObject hitObject);
    }
}
