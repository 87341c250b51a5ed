/*
 * Implements the font manager interface with no state or behavior.
 */
using OgreBindingInterfaces;

namespace OgreBindingCLI
{
  internal class OgreFontManager : IOgreFontManager
  {
    public OgreFontManager() { }
  }
}
