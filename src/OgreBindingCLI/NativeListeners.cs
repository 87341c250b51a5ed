namespace OgreBindingCLI
{
    /// <summary>
    /// The binding's own native listener classes; managed code only holds pointers to them.
    /// </summary>
    internal struct OgreEntityListener { }

    internal struct SSAOCompositorListener { }
}
