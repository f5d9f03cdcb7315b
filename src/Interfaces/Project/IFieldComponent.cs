/*
 * Field component identified through IIdentifiableBySolver, with an editable caption.
 */
using Melmedex.Rom.Interop.Interfaces.Common;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    public interface IFieldComponent : IIdentifiableBySolver
    {
        string Caption { get; set; }
    }
}
