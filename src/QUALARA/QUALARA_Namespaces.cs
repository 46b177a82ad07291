// Namespaces that files import (using) but take nothing from: declared here so that the imports resolve.
namespace QUALARA.UIParticle.UIMagic
{
}
namespace QUALARA.Graphic2D
{
}
namespace QUALARA.UIAnimation
{
}
namespace QUALARA.ScreenHandler
{
}
namespace QUALARA.Delegate
{
}
