/*
 * Wraps a native light pointer and hands it back unchanged through GetNativeLight.
 */
using OgreBindingInterfaces;

namespace OgreBindingCLI;


internal class OgreLight : IOgreLight
{
  private unsafe Ogre.Light* _pLight;

  internal unsafe OgreLight(Ogre.Light* pLight) => _pLight = pLight;

  internal unsafe Ogre.Light* GetNativeLight() => _pLight;
}
