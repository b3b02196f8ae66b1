/*
 * Carries the details of a request to add a control to a layout: a control kind, a name, a layout
 * side and an optional reference control that defaults to null. The constructor stores all four,
 * and handlers can read or replace each one through its property.
 */
using System;

namespace Ralralin.UserControls
{
    public class AddControlLayoutEventArgs : EventArgs
    {
        private ControlKind _Kind;
        private string _Name;
        private ControlLayoutSide _Side;
        private IHostableControl _RefControl;
        public ControlKind Kind { get => _Kind; set => _Kind = value; }
        public string Name { get => _Name; set => _Name = value; }
        public ControlLayoutSide Side { get => _Side ; set => _Side = value; }
        public IHostableControl RefControl { get => _RefControl; set => _RefControl = value; }
        public AddControlLayoutEventArgs(ControlKind kind, string name, ControlLayoutSide side, IHostableControl refControl = null)
        {
            this._Kind = kind;
            this._Name = name;
            this._Side = side;
            this._RefControl = refControl;
        }
    }
}
