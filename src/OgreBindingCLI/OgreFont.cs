/*
 * Wraps a raw native font pointer behind the managed font interface.
 */
using OgreBindingInterfaces;

namespace OgreBindingCLI
{
  internal class OgreFont : IOgreFont
  {
    private unsafe Ogre.Font* _pFont;

    public unsafe OgreFont(Ogre.Font* pFont) { _pFont = pFont; }
  }
}
