/*
 * Asks WinVerifyTrust whether a file's embedded Authenticode signature verifies, by building the
 * native file and trust structures in unmanaged memory. VerifyEmbeddedSignature copies the path
 * into a native Unicode string and wraps it in a file-info block. It points the trust data at that
 * block, runs a verify step and then a close step on the same data, and frees both blocks in
 * finally. Only a zero result from the verify step counts as verified.
 */
using System;
using System.Runtime.InteropServices;

namespace SignatureLibrary
{
    /// <summary>
    /// Checks Authenticode signatures through the system's trust provider (wintrust.dll).
    /// </summary>
    public static class WinTrust
    {
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_VERIFY = 1;
        private const uint WTD_STATEACTION_CLOSE = 2;

        /// <summary>
        /// Field order and sizes must match the native structure; cbStruct carries its size to the
        /// API.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public IntPtr pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// pFile points at the file-info block because dwUnionChoice selects the file case.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [In] ref Guid pgActionID, ref WINTRUST_DATA pWVTData);

        /// <summary>
        /// True when the file carries an embedded signature that verifies and chains to a trusted
        /// root; revocation is not checked and no UI is shown.
        /// </summary>
        public static bool VerifyEmbeddedSignature(string fileName)
        {
            IntPtr filePath = Marshal.StringToHGlobalUni(fileName);
            IntPtr fileInfo = IntPtr.Zero;
            try
            {
                var file = new WINTRUST_FILE_INFO
                {
                    cbStruct = (uint)Marshal.SizeOf<WINTRUST_FILE_INFO>(),
                    pcwszFilePath = filePath
                };
                // pFile is a pointer, so the struct is copied into unmanaged memory, which must
                // stay alive through both calls.
                fileInfo = Marshal.AllocHGlobal(Marshal.SizeOf<WINTRUST_FILE_INFO>());
                Marshal.StructureToPtr(file, fileInfo, false);

                var data = new WINTRUST_DATA
                {
                    cbStruct = (uint)Marshal.SizeOf<WINTRUST_DATA>(),
                    dwUIChoice = WTD_UI_NONE,
                    fdwRevocationChecks = WTD_REVOKE_NONE,
                    dwUnionChoice = WTD_CHOICE_FILE,
                    pFile = fileInfo,
                    dwStateAction = WTD_STATEACTION_VERIFY
                };
                Guid action = WINTRUST_ACTION_GENERIC_VERIFY_V2;
                // INVALID_HANDLE_VALUE as the window, together with WTD_UI_NONE, keeps the check
                // from showing any dialog.
                int result = WinVerifyTrust(INVALID_HANDLE_VALUE, ref action, ref data);

                // The verify step leaves state behind that only a close step releases.
                data.dwStateAction = WTD_STATEACTION_CLOSE;
                // The close step's own result is ignored; only the verify result decides the
                // answer.
                WinVerifyTrust(INVALID_HANDLE_VALUE, ref action, ref data);
                return result == 0;
            }
            finally
            {
                // fileInfo stays zero if AllocHGlobal was not reached, so only a block that was
                // allocated is freed.
                if (fileInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(fileInfo);
                }
                Marshal.FreeHGlobal(filePath);
            }
        }
    }
}
