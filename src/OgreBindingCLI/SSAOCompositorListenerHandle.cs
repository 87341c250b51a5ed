/*
 * Keeps a compositor name together with native compositor-instance and listener pointers, so
 * callers can later get all three back from one managed object.
 */
namespace OgreBindingCLI;

/// <summary>
/// Managed handle that holds a compositor instance and its listener.
/// </summary>
internal class SSAOCompositorListenerHandle
{
  private string                       _compositorName;
  private unsafe Ogre.CompositorInstance* _pInstance;
  private unsafe SSAOCompositorListener*  _pListener;

  /// <summary>
  /// Stores the pointers exactly as given and never frees them, so whoever created them must keep
  /// them valid while this handle is in use.
  /// </summary>
  internal unsafe SSAOCompositorListenerHandle(
    string                       compositorName,
    Ogre.CompositorInstance*     pInstance,
    SSAOCompositorListener*      pListener)
  {
    _compositorName = compositorName;
    _pInstance      = pInstance;
    _pListener      = pListener;
  }

  internal string GetCompositorName()                        => _compositorName;
  internal unsafe Ogre.CompositorInstance* GetCompositorInstance() => _pInstance;
  internal unsafe SSAOCompositorListener*  GetListener()           => _pListener;
}
