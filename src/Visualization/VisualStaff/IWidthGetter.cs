/*
 * Visual staff contract exposing a read-only floating-point width value.
 */
namespace Visualization.VisualStaff
{
    public interface IWidthGetter
    {
        float Width { get; }
    }
}
