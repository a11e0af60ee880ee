/*
 * Visual staff contract for anything that can be emptied through a Clear call.
 */
namespace Visualization.VisualStaff
{
    public interface IClearable
    {
        void Clear();
    }
}
