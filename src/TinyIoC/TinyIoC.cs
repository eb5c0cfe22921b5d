#pragma warning disable 1591

namespace TinyIoC
{
    #region TinyIoC internals

    /// <summary>
    /// Resolution actions when you try to resolve a type that has
    /// not been registered.
    ///
    /// Attempt - Attempts to resolve an unregistered type
    /// Fail - Throws an exception to indicate failure
    /// GenericsOnly - Attempts to resolve the unregistered type
    ///                if its a generic type, otherwise throws.
    /// </summary>
    internal enum UnregisteredResolutionActions
    {
        /// <summary>
        /// Controls how a type is resolved when it was never registered. AttemptResolve constructs
        /// it anyway, and Fail throws.
        /// </summary>
        AttemptResolve,
        Fail,
        /// <summary>
        /// Only open generic types are attempted; any other type throws.
        /// </summary>
        GenericsOnly
    }

    /// <summary>
    /// Duplicate registration actions.
    ///
    /// RegisterSingle - Only one registration is allowed for the
    ///                  supplied registration type.
    /// RegisterMultiple - Multiple registrations are allowed for
    ///                    the supplied registration type.
    /// Fail - Throws an exception to indicate failure
    /// </summary>
    internal enum DuplicateImplementationActions
    {
        /// <summary>
        /// Controls what happens when a registration type is registered again. RegisterSingle
        /// allows only one implementation, RegisterMultiple keeps all of them, and Fail throws.
        /// </summary>
        RegisterSingle,
        RegisterMultiple,
        Fail
    }

    /// <summary>
    /// Resolution actions when you try to resolve a type using a name that
    /// has not been registered. Typically used when you wish to supply 
    /// a name that indicates that the registered type should be treated
    /// as a singleton and that no new instances of that type should 
    /// be created.
    /// 
    /// Attempt - Attempt to resolve the type, even when supplied with a name that
    ///           has not been registered.
    /// Fail - Fail to resolve the type using the supplied name.
    /// </summary>
    internal enum NamedResolutionFailureActions
    {
        /// <summary>
        /// Controls resolution by a name that has no registration. AttemptUnnamedResolution falls
        /// back to the unnamed registration, and Fail stops resolution.
        /// </summary>
        AttemptUnnamedResolution,
        Fail
    }

    #endregion
}

#pragma warning restore 1591
