/*
 * Subclasses FFImageLoading's CachedImage without adding any member.
 */
using FFImageLoading.Forms;

namespace Selbetra.Views.Common
{
    public class CustomCachedImage : CachedImage
    {
    }
}
