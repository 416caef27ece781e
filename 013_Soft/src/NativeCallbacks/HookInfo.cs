/*
 * A struct holding a native-sized integer and two fields of nested types; assigning it copies all
 * three fields.
 */
using System;

namespace NativeCallbacks
{
    internal struct HookInfo
    {
        internal nint Module;

        internal zLb8md3oIZ178u4HT7m.HookHandler Procedure;

        internal NCKlpn3Yyeov9nfkfZb.HookCallback Context;
    }
}
