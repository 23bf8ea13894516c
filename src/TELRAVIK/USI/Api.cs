namespace TELRAVIK.USI
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Static holder for the P/Invoke bindings to usiEx.dll. The static constructor below runs before
  /// any of these externs is first called, so the library is already loaded from its install folder
  /// when the runtime binds the DllImports by name.
  /// </summary>
  public class Api
  {
    /// <summary>
    /// The same value written in hex is 0x04C00000 (0x04000000 + 0x00C00000 = 67108864 + 12582912 =
    /// 79691776). Keep the decimal value and the hex note in step if either one changes.
    /// </summary>
    public const UInt32 NI_USI_VERSION = 79691776; // 0x04C00000
    /// <summary>
    /// Every DllImport below names this file without a path. The runtime binds it to the module
    /// that the static constructor has already loaded under the same name.
    /// </summary>
    private const string usiExDll = "usiEx.dll";

    /// <summary>
    /// The constructor is private so no instance can be created. Every member is static.
    /// </summary>
    private Api()
    {
    }

    /// <summary>
    /// Use P/Invokes (Platform Invokes) to call into the native C methods. This
    /// static constructor executes the routine to explicitly load the C dlls with
    /// the alternate search order that brings in dependent dlls used
    /// by the usiEx.dll.
    /// </summary>
    static Api()
    {
      // This stays null unless the registry key and its binDir value are both present as a string.
      string usiDll = null;
      // The key is read from HKEY_LOCAL_MACHINE. A 32-bit process on 64-bit Windows is redirected
      // to the 32-bit registry view, so the bitness of the process decides which install is found.
      // The using block disposes the key handle even when the load below throws.
      using (Microsoft.Win32.RegistryKey usiKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(NIUsiRegistryLocation))
      {
        // OpenSubKey returns null when the key does not exist.
        if (usiKey != null)
        {
          // The "as string" cast yields null when the value is missing or has a non-string
          // registry type. Either case leaves usiDll null.
          string usiBin = usiKey.GetValue(NISharedDirectoryUSIUsiBin) as string;
          // The full path is built only when the folder value is present.
          if (usiBin != null)
          {
            // A trailing backslash is added only when one is missing, so plain concatenation gives
            // a valid path. For example, "X:\dir" becomes "X:\dir\", while "X:\dir\" stays
            // unchanged.
            if (!usiBin.EndsWith("\\")) { usiBin = string.Concat(usiBin, "\\"); }
            // The result is the absolute path to usiEx.dll inside the registered bin folder.
            usiDll = usiBin + usiExDll;
          }
        }

        // Flag 8 is LOAD_WITH_ALTERED_SEARCH_PATH. With an absolute path, Windows resolves the
        // library's own dependent DLLs starting from the library's folder rather than the
        // application folder. This call has to come before any extern below is used, because
        // otherwise the runtime would search for usiEx.dll with the default search order.
        if (LoadLibraryEx(usiDll, IntPtr.Zero, 8) == IntPtr.Zero)
        {
          // An exception thrown from a static constructor surfaces to callers as a
          // TypeInitializationException. After that, the type stays unusable for the rest of the
          // AppDomain.
          throw new ApplicationException("Failed to load library " + usiDll);
        }
      }
    }

    /// <summary>
    /// This is the registry subkey under HKEY_LOCAL_MACHINE that the static constructor reads. It
    /// is a static const, so it is usable there even though it is declared after the constructor.
    /// </summary>
    private const string NIUsiRegistryLocation = "SOFTWARE\\National Instruments\\UsiCore\\";
    /// <summary>
    /// This is the name of the registry value that holds the bin folder.
    /// </summary>
    private const string NISharedDirectoryUSIUsiBin = "binDir";

    /// <summary>
    /// CharSet.Unicode binds this to LoadLibraryExW, so paths with non-ANSI characters are passed
    /// intact. SetLastError lets Marshal.GetLastWin32Error report the Windows error code after a
    /// zero return.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, UInt32 dwFlags);

    /// <summary>
    /// The managed name differs from the native export, so EntryPoint names the exported symbol.
    /// Cdecl must match the native declaration. On x86, a mismatched convention leaves the stack
    /// unbalanced after the call.
    /// </summary>
    [DllImport(usiExDll, EntryPoint = "Init", CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInit();

    /// [C_API] extern void usiCleanup()
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiCleanup();

    /// [C_API] extern HUsiString usiStringCreateW(const wchar* stringVal, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStringCreateW(
  [In, MarshalAs(UnmanagedType.LPWStr)] String stringVal,
ref tUsiStatus status);

    // [C_API] extern HUsiString usiStringCreateA(const achar* stringVal, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStringCreateA(
  [In, MarshalAs(UnmanagedType.LPStr)] String stringVal,
ref tUsiStatus status);

    /// [C_API] extern void usiStringAssignW(HUsiString theString, const wchar* stringVal, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStringAssignW(
  System.IntPtr theString,
  [In, MarshalAs(UnmanagedType.LPWStr)] String stringVal,
ref tUsiStatus status);

    /// [C_API] extern void usiStringAssignA(HUsiString theString, const achar* stringVal, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStringAssignA(
  System.IntPtr theString,
  [In, MarshalAs(UnmanagedType.LPStr)] String stringVal,
ref tUsiStatus status);

    /// [C_API] extern wchar* usiStringCStrW(HUsiString str, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStringCStrW(
  System.IntPtr str,
ref tUsiStatus status);

    /// [C_API] extern void usiStringFree(HUsiString str, tUsiStatus* status)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStringFree(
  System.IntPtr str,
ref tUsiStatus status);

    /// [C_API] extern uint32 usiRelease(HUsiAny any)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiRelease(
  System.IntPtr any);

    /// [C_API] extern uint32 usiAddRef(HUsiAny any)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiAddRef(
  System.IntPtr any);

    /// [C_API] extern char* usiGetUserMessage(tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiGetUserMessage(
  ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiEnvironment usiGetEnvironment(const uint32 clientId, tUsiString url, const uint32 clientUsiVersion, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiGetEnvironment(
  uint clientId,
  System.IntPtr url,
  uint clientUsiVersion,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentConnectStoreName(HUsiEnvironment environment, tUsiString storeName, tUsiString auth, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentConnectStoreName(
  System.IntPtr environment,
  System.IntPtr storeName,
  System.IntPtr auth,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentConnectParameter(HUsiEnvironment environment, tUsiString storeName, tUsiString storeType, tUsiString storeParam, tUsiString auth, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentConnectParameter(
  System.IntPtr environment,
  System.IntPtr storeName,
  System.IntPtr storeType,
  System.IntPtr storeParam,
  System.IntPtr auth,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentConnectFile(HUsiEnvironment environment, tUsiString filename, tUsiString storeType, uint32 openmode, tUsiString taggedmodel, tUsiString auth, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentConnectFile(
  System.IntPtr environment,
  System.IntPtr filename,
  System.IntPtr storeType,
  uint openmode,
  System.IntPtr taggedmodel,
  System.IntPtr auth,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentCreateNew(HUsiEnvironment environment, tUsiString storeName, tUsiString storeType, tUsiString storeParam, tUsiString other, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentCreateNew(
  System.IntPtr environment,
  System.IntPtr storeName,
  System.IntPtr storeType,
  System.IntPtr storeParam,
  System.IntPtr other,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentImportParameter(HUsiEnvironment environment, tUsiString storeName, tUsiString storeType, tUsiString storeParam, tUsiString auth, uint32 importMode, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentImportParameter(
  System.IntPtr environment,
  System.IntPtr storeName,
  System.IntPtr storeType,
  System.IntPtr storeParam,
  System.IntPtr auth,
  uint importMode,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiEnvironmentExportParameter(HUsiEnvironment environment, HUsiStore store, tUsiString storeType, tUsiString storeParam, tUsiString auth, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiEnvironmentExportParameter(
  System.IntPtr environment,
  System.IntPtr store,
  System.IntPtr storeType,
  System.IntPtr storeParam,
  System.IntPtr auth,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentDeserializeStore(HUsiEnvironment environment, HUsiString serializedStore, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentDeserializeStore(
  System.IntPtr environment,
  System.IntPtr serializedStore,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiString usiEnvironmentCreateAuthentication(HUsiEnvironment environment, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentCreateAuthentication(
  System.IntPtr environment,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEnvironmentEvalPersistentKey(HUsiEnvironment environment, HUsiInstance beamstream, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentEvalPersistentKey(
  System.IntPtr environment,
  System.IntPtr beamstream,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiEnvironmentSetParameter(HUsiEnvironment environment, tUsiString paramName, tUsiString value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiEnvironmentSetParameter(
  System.IntPtr environment,
  System.IntPtr paramName,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEnvironmentGetParameter(HUsiEnvironment environment, tUsiString paramName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentGetParameter(
  System.IntPtr environment,
  System.IntPtr paramName,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiContainer usiEnvironmentListStores(HUsiEnvironment environment, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentListStores(
  System.IntPtr environment,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEnvironmentGetFileControl(HUsiEnvironment environment, tUsiString storeType, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentGetFileControl(
  System.IntPtr environment,
  System.IntPtr storeType,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiStore usiEnvironmentGetToolbox(HUsiEnvironment environment, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentGetToolbox(
  System.IntPtr environment,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiEnvironmentRegisterUri(HUsiEnvironment environment, tUsiString urifilename, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiEnvironmentRegisterUri(
  System.IntPtr environment,
  System.IntPtr urifilename,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiEnvironmentCompareVersion(HUsiEnvironment environment, HUsiString pluginName, HUsiString urifilename, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiEnvironmentCompareVersion(
  System.IntPtr environment,
  System.IntPtr pluginName,
  System.IntPtr urifilename,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiDataPluginMgr usiEnvironmentGetDataPluginMgr(HUsiEnvironment environment, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEnvironmentGetDataPluginMgr(
  System.IntPtr environment,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiStoreGetName(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetName(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiStoreGetType(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetType(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiStoreGetParameter(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetParameter(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreChangeParameter(HUsiStore store, tUsiString newParams, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreChangeParameter(
  System.IntPtr store,
  System.IntPtr newParams,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiStoreGetShortDescription(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetShortDescription(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiStoreGetLongDescription(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetLongDescription(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern int32 usiStoreBeginTransaction(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 usiStoreBeginTransaction(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreRollbackTransaction(HUsiStore store, int32 milestone, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreRollbackTransaction(
  System.IntPtr store,
  Int32 milestone,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreCommitTransaction(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreCommitTransaction(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiStoreCreateInstance(HUsiStore store, tUsiString entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreCreateInstance(
  System.IntPtr store,
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiStoreCreateInstanceByEntityName(HUsiStore store, tUsiString entityName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreCreateInstanceByEntityName(
  System.IntPtr store,
  System.IntPtr entityName,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiStoreDuplicateInstanceTree(HUsiStore store, HUsiInstance rootOfTree, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreDuplicateInstanceTree(
  System.IntPtr store,
  System.IntPtr rootOfTree,
ref tUsiStatus usiStatus);

    /// [C_API] extern int32 usiStoreGetProperty(HUsiStore store, uint32 key, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 usiStoreGetProperty(
  System.IntPtr store,
  uint key,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreSetProperty(HUsiStore store, uint32 key, int32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreSetProperty(
  System.IntPtr store,
  uint key,
  Int32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiStoreEvalInstKey(HUsiStore store, tUsiString instKey, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreEvalInstKey(
  System.IntPtr store,
  System.IntPtr instKey,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiModel usiStoreGetModel(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetModel(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreRefresh(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreRefresh(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiStoreSerialize(HUsiStore store, HUsiString serializedString, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiStoreSerialize(
  System.IntPtr store,
  System.IntPtr serializedString,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiEnvironment usiStoreGetEnvironment(HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiStoreGetEnvironment(
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiInstanceGetKey(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetKey(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiMatrix usiInstanceGetMatrix(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetMatrix(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiMatrix usiInstanceGetTypedMatrix(HUsiInstance inst, uint16 matrixType, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetTypedMatrix(
  System.IntPtr inst,
  UInt16 matrixType,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiAny usiInstanceGetBulk(HUsiInstance inst, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetBulk(
  System.IntPtr inst,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstanceCreateChild(HUsiInstance inst, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceCreateChild(
  System.IntPtr inst,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstanceCreateConcreteChild(HUsiInstance inst, tUsiString attrName, tUsiString childEntity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceCreateConcreteChild(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr childEntity,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceAddChild(HUsiInstance inst, tUsiString attrName, HUsiInstance child, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceAddChild(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr child,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceAddChildAt(HUsiInstance inst, tUsiString attrName, HUsiInstance child, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceAddChildAt(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr child,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceRemoveChild(HUsiInstance inst, tUsiString attrName, HUsiInstance childInstance, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceRemoveChild(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr childInstance,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceDeleteChild(HUsiInstance inst, tUsiString attrName, HUsiInstance childInstance, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceDeleteChild(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr childInstance,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstanceGetChildByName(HUsiInstance inst, tUsiString attrName, tUsiString childName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetChildByName(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr childName,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstanceGetChildByIndex(HUsiInstance inst, tUsiString attrName, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetChildByIndex(
  System.IntPtr inst,
  System.IntPtr attrName,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstanceGetOrCreateChildByName(HUsiInstance inst, tUsiString attrName, tUsiString childName, tUsiString childEntity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetOrCreateChildByName(
  System.IntPtr inst,
  System.IntPtr attrName,
  System.IntPtr childName,
  System.IntPtr childEntity,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceDeleteInstance(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceDeleteInstance(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceCommitInstance(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceCommitInstance(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiInstanceGetInstAttrType(HUsiInstance inst, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiInstanceGetInstAttrType(
  System.IntPtr inst,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceCreateInstAttr(HUsiInstance inst, tUsiString attrName, tUsiType attrType, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceCreateInstAttr(
  System.IntPtr inst,
  System.IntPtr attrName,
  tUsiType attrType,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceDeleteInstAttr(HUsiInstance inst, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceDeleteInstAttr(
  System.IntPtr inst,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiInstanceGetInstanceAttributes(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetInstanceAttributes(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiStore usiInstanceGetStore(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstanceGetStore(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiInstanceIsKindOf(HUsiInstance inst, tUsiString entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiInstanceIsKindOf(
  System.IntPtr inst,
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceRefresh(HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceRefresh(
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstanceReplaceInInstanceTreeFloat64(HUsiInstance inst, float64 searchFor, float64 replaceWith, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstanceReplaceInInstanceTreeFloat64(
  System.IntPtr inst,
  double searchFor,
  double replaceWith,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiInstanceIsValidInstanceAttributeName(HUsiInstance inst, tUsiString testAttrName, uint32 checkMode, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiInstanceIsValidInstanceAttributeName(
  System.IntPtr inst,
  System.IntPtr testAttrName,
  uint checkMode,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiInstanceDoesAttributeExist(HUsiInstance inst, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiInstanceDoesAttributeExist(
  System.IntPtr inst,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiString usiNodeGetValue(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeGetValue(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetValue(HUsiNode node, tUsiString path, tUsiString values, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetValue(
  System.IntPtr node,
  System.IntPtr path,
  System.IntPtr values,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint8 usiNodeGetScalarUInt8(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte usiNodeGetScalarUInt8(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint16 usiNodeGetScalarUInt16(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt16 usiNodeGetScalarUInt16(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiNodeGetScalarUInt32(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt32 usiNodeGetScalarUInt32(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint64 usiNodeGetScalarUInt64(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt64 usiNodeGetScalarUInt64(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern int8 usiNodeGetScalarInt8(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte usiNodeGetScalarInt8(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern int16 usiNodeGetScalarInt16(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int16 usiNodeGetScalarInt16(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern int32 usiNodeGetScalarInt32(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 usiNodeGetScalarInt32(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern int64 usiNodeGetScalarInt64(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int64 usiNodeGetScalarInt64(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern float32 usiNodeGetScalarFloat32(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern float usiNodeGetScalarFloat32(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern float64 usiNodeGetScalarFloat64(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern double usiNodeGetScalarFloat64(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiNodeGetScalarString(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeGetScalarString(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiTime usiNodeGetScalarTime(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiTime usiNodeGetScalarTime(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiNodeGetInstance(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeGetInstance(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstList usiNodeGetInstList(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeGetInstList(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint16 usiNodeGetScalarFlag(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt16 usiNodeGetScalarFlag(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarUInt8(HUsiNode node, tUsiString path, uint8 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarUInt8(
  System.IntPtr node,
  System.IntPtr path,
  byte value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarUInt16(HUsiNode node, tUsiString path, uint16 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarUInt16(
  System.IntPtr node,
  System.IntPtr path,
  UInt16 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarUInt32(HUsiNode node, tUsiString path, uint32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarUInt32(
  System.IntPtr node,
  System.IntPtr path,
  UInt32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarUInt64(HUsiNode node, tUsiString path, uint64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarUInt64(
  System.IntPtr node,
  System.IntPtr path,
  UInt64 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarInt8(HUsiNode node, tUsiString path, int8 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarInt8(
  System.IntPtr node,
  System.IntPtr path,
  byte value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarInt16(HUsiNode node, tUsiString path, int16 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarInt16(
  System.IntPtr node,
  System.IntPtr path,
  Int16 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarInt32(HUsiNode node, tUsiString path, int32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarInt32(
  System.IntPtr node,
  System.IntPtr path,
  Int32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarInt64(HUsiNode node, tUsiString path, int64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarInt64(
  System.IntPtr node,
  System.IntPtr path,
  Int64 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarFloat32(HUsiNode node, tUsiString path, float32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarFloat32(
  System.IntPtr node,
  System.IntPtr path,
  float value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarFloat64(HUsiNode node, tUsiString path, float64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarFloat64(
  System.IntPtr node,
  System.IntPtr path,
  double value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarString(HUsiNode node, tUsiString path, tUsiString value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarString(
  System.IntPtr node,
  System.IntPtr path,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarTime(HUsiNode node, tUsiString path, tUsiTime value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarTime(
  System.IntPtr node,
  System.IntPtr path,
  tUsiTime value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetInstance(HUsiNode node, tUsiString path, HUsiInstance value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetInstance(
  System.IntPtr node,
  System.IntPtr path,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetInstList(HUsiNode node, tUsiString path, HUsiInstList value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetInstList(
  System.IntPtr node,
  System.IntPtr path,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiNodeSetScalarFlag(HUsiNode node, tUsiString path, uint16 flag, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiNodeSetScalarFlag(
  System.IntPtr node,
  System.IntPtr path,
  UInt16 flag,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiNodeGetPersistentKey(HUsiNode node, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeGetPersistentKey(
  System.IntPtr node,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiNode usiNodeEvalPath(HUsiNode node, tUsiString path, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiNodeEvalPath(
  System.IntPtr node,
  System.IntPtr path,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiContainer usiCreateContainer(tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiCreateContainer(
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiContainerSize(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiContainerSize(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerResize(HUsiContainer container, uint32 newSize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerResize(
  System.IntPtr container,
  uint newSize,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerClear(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerClear(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiContainerGetType(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiContainerGetType(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiContainerChangeType(HUsiContainer container, tUsiType newType, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiContainerChangeType(
  System.IntPtr container,
  tUsiType newType,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint8 usiContainerGetScalarUInt8(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte usiContainerGetScalarUInt8(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const uint8* usiContainerGetArrayUInt8(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayUInt8(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint8* usiContainerGetWritableArrayUInt8(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetWritableArrayUInt8(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayUInt8(HUsiContainer container, uint8* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayUInt8(
  System.IntPtr container,
  System.IntPtr targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarUInt8(HUsiContainer container, uint8 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarUInt8(
  System.IntPtr container,
  byte value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayUInt8(HUsiContainer container, const uint8* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayUInt8(
  System.IntPtr container,
  System.IntPtr srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint16 usiContainerGetScalarUInt16(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt16 usiContainerGetScalarUInt16(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const uint16* usiContainerGetArrayUInt16(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayUInt16(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayUInt16(HUsiContainer container, uint16* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayUInt16(
  System.IntPtr container,
ref UInt16 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarUInt16(HUsiContainer container, uint16 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarUInt16(
  System.IntPtr container,
  UInt16 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayUInt16(HUsiContainer container, const uint16* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayUInt16(
  System.IntPtr container,
ref UInt16 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiContainerGetScalarUInt32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt32 usiContainerGetScalarUInt32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const uint32* usiContainerGetArrayUInt32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayUInt32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayUInt32(HUsiContainer container, uint32* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayUInt32(
  System.IntPtr container,
ref UInt32 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarUInt32(HUsiContainer container, uint32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarUInt32(
  System.IntPtr container,
  UInt32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayUInt32(HUsiContainer container, const uint32* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayUInt32(
  System.IntPtr container,
ref UInt32 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint64 usiContainerGetScalarUInt64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt64 usiContainerGetScalarUInt64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const uint64* usiContainerGetArrayUInt64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayUInt64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayUInt64(HUsiContainer container, uint64* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayUInt64(
  System.IntPtr container,
ref UInt64 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarUInt64(HUsiContainer container, uint64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarUInt64(
  System.IntPtr container,
  UInt64 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayUInt64(HUsiContainer container, const uint64* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayUInt64(
  System.IntPtr container,
ref UInt64 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern int8 usiContainerGetScalarInt8(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte usiContainerGetScalarInt8(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const int8* usiContainerGetArrayInt8(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayInt8(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayInt8(HUsiContainer container, int8* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayInt8(
  System.IntPtr container,
  System.IntPtr targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarInt8(HUsiContainer container, int8 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarInt8(
  System.IntPtr container,
  byte value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayInt8(HUsiContainer container, const int8* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayInt8(
  System.IntPtr container,
  System.IntPtr srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern int16 usiContainerGetScalarInt16(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int16 usiContainerGetScalarInt16(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const int16* usiContainerGetArrayInt16(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayInt16(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayInt16(HUsiContainer container, int16* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayInt16(
  System.IntPtr container,
ref Int16 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarInt16(HUsiContainer container, int16 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarInt16(
  System.IntPtr container,
  Int16 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayInt16(HUsiContainer container, const int16* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayInt16(
  System.IntPtr container,
ref Int16 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern int32 usiContainerGetScalarInt32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 usiContainerGetScalarInt32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const int32* usiContainerGetArrayInt32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayInt32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayInt32(HUsiContainer container, int32* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayInt32(
  System.IntPtr container,
ref Int32 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarInt32(HUsiContainer container, int32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarInt32(
  System.IntPtr container,
  Int32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayInt32(HUsiContainer container, const int32* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayInt32(
  System.IntPtr container,
ref Int32 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern int64 usiContainerGetScalarInt64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int64 usiContainerGetScalarInt64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const int64* usiContainerGetArrayInt64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayInt64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayInt64(HUsiContainer container, int64* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayInt64(
  System.IntPtr container,
ref Int64 targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarInt64(HUsiContainer container, int64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarInt64(
  System.IntPtr container,
  Int64 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayInt64(HUsiContainer container, const int64* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayInt64(
  System.IntPtr container,
ref Int64 srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern float32 usiContainerGetScalarFloat32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern float usiContainerGetScalarFloat32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const float32* usiContainerGetArrayFloat32(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayFloat32(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayFloat32(HUsiContainer container, float32* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayFloat32(
  System.IntPtr container,
ref float targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarFloat32(HUsiContainer container, float32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarFloat32(
  System.IntPtr container,
  float value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayFloat32(HUsiContainer container, const float32* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayFloat32(
  System.IntPtr container,
ref float srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern float64 usiContainerGetScalarFloat64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern double usiContainerGetScalarFloat64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const float64* usiContainerGetArrayFloat64(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayFloat64(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayFloat64(HUsiContainer container, float64* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayFloat64(
  System.IntPtr container,
ref double targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarFloat64(HUsiContainer container, float64 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarFloat64(
  System.IntPtr container,
  double value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayFloat64(HUsiContainer container, const float64* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayFloat64(
  System.IntPtr container,
ref double srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiContainerGetScalarString(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetScalarString(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiContainerGetStringByIndex(HUsiContainer container, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetStringByIndex(
  System.IntPtr container,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetStringByIndex(HUsiContainer container, uint32 index, tUsiString value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetStringByIndex(
  System.IntPtr container,
  uint index,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarString(HUsiContainer container, tUsiString value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarString(
  System.IntPtr container,
  System.IntPtr value,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiTime usiContainerGetScalarTime(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiTime usiContainerGetScalarTime(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern const tUsiTime* usiContainerGetArrayTime(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetArrayTime(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerCopyToArrayTime(HUsiContainer container, tUsiTime* targetArray, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerCopyToArrayTime(
  System.IntPtr container,
ref tUsiTime targetArray,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetScalarTime(HUsiContainer container, tUsiTime value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetScalarTime(
  System.IntPtr container,
  tUsiTime value,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetArrayTime(HUsiContainer container, const tUsiTime* srcArray, uint32 arraySize, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetArrayTime(
  System.IntPtr container,
ref tUsiTime srcArray,
  uint arraySize,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiContainerGetInstance(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetInstance(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetInstance(HUsiContainer container, HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetInstance(
  System.IntPtr container,
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstList usiContainerGetInstList(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetInstList(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetInstList(HUsiContainer container, HUsiInstList instList, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetInstList(
  System.IntPtr container,
  System.IntPtr instList,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiStore usiContainerGetStore(HUsiContainer container, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiContainerGetStore(
  System.IntPtr container,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiContainerSetStore(HUsiContainer container, HUsiStore store, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiContainerSetStore(
  System.IntPtr container,
  System.IntPtr store,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstList usiCreateInstList(tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiCreateInstList(
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstListGetNext(HUsiInstList instlistif, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstListGetNext(
  System.IntPtr instlistif,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiInstance usiInstListGetAt(HUsiInstList instlistif, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiInstListGetAt(
  System.IntPtr instlistif,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiInstListSize(HUsiInstList instlistif, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiInstListSize(
  System.IntPtr instlistif,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListRewind(HUsiInstList instlistif, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListRewind(
  System.IntPtr instlistif,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListClear(HUsiInstList instlistif, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListClear(
  System.IntPtr instlistif,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListPushBack(HUsiInstList instlist, HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListPushBack(
  System.IntPtr instlist,
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListMove(HUsiInstList instlist, uint32 posA, uint32 posB, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListMove(
  System.IntPtr instlist,
  uint posA,
  uint posB,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListInsertAt(HUsiInstList instlist, HUsiInstance inst, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListInsertAt(
  System.IntPtr instlist,
  System.IntPtr inst,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListDeleteAt(HUsiInstList instlist, uint32 index, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListDeleteAt(
  System.IntPtr instlist,
  uint index,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiInstListSwap(HUsiInstList instlist, uint32 posA, uint32 posB, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiInstListSwap(
  System.IntPtr instlist,
  uint posA,
  uint posB,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiContainer usiModelListEntities(HUsiModel model, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiModelListEntities(
  System.IntPtr model,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiEntity usiModelGetEntityOfInstance(HUsiModel model, HUsiInstance inst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiModelGetEntityOfInstance(
  System.IntPtr model,
  System.IntPtr inst,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiEntity usiModelGetEntity(HUsiModel model, tUsiString entityName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiModelGetEntity(
  System.IntPtr model,
  System.IntPtr entityName,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiModelContainsDatamodel(HUsiModel model, HUsiModel datamodel, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiModelContainsDatamodel(
  System.IntPtr model,
  System.IntPtr datamodel,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityGetName(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetName(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityListAttributes(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityListAttributes(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiEntity usiEntityGetBasetype(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetBasetype(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiEntity usiEntityGetSupertype(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetSupertype(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityGetSubtypes(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetSubtypes(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiAttribute usiEntityGetBaseAttribute(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetBaseAttribute(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiEntityGetAttributeType(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiEntityGetAttributeType(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityGetReferencedEntity(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetReferencedEntity(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityGetEnumStrings(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetEnumStrings(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiEntityIsDerivedFrom(HUsiEntity entity, tUsiString checkAgainst, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiEntityIsDerivedFrom(
  System.IntPtr entity,
  System.IntPtr checkAgainst,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiAttribute usiEntityGetAttribute(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetAttribute(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiEntityDoesAttributeExist(HUsiEntity entity, tUsiString attrName, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiEntityDoesAttributeExist(
  System.IntPtr entity,
  System.IntPtr attrName,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiEntityGetNamespaceUri(HUsiEntity entity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiEntityGetNamespaceUri(
  System.IntPtr entity,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiAttributeGetAppName(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetAppName(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiAttributeGetBaseName(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetBaseName(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiAttributeGetType(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiAttributeGetType(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiAttributeIsOptional(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiAttributeIsOptional(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiAttributeIsScalar(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiAttributeIsScalar(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiString usiAttributeGetReference(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetReference(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiEntity usiAttributeGetParentEntity(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetParentEntity(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiAttributeGetEnumStrings(HUsiAttribute attribute, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetEnumStrings(
  System.IntPtr attribute,
ref tUsiStatus usiStatus);

    /// [C_API] extern int32 usiAttributeGetEnumValue(HUsiAttribute attribute, tUsiString enumValue, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 usiAttributeGetEnumValue(
  System.IntPtr attribute,
  System.IntPtr enumValue,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiAttributeGetEnumString(HUsiAttribute attribute, int32 enumValue, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiAttributeGetEnumString(
  System.IntPtr attribute,
  Int32 enumValue,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiAny usiMatrixGetBulk(HUsiMatrix matrix, HUsiChannel channel, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiMatrixGetBulk(
  System.IntPtr matrix,
  System.IntPtr channel,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiAny usiMatrixGetBulkByName(HUsiMatrix matrix, tUsiString name, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiMatrixGetBulkByName(
  System.IntPtr matrix,
  System.IntPtr name,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiMatrixDoesChannelExist(HUsiMatrix matrix, tUsiString name, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiMatrixDoesChannelExist(
  System.IntPtr matrix,
  System.IntPtr name,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiChannel usiMatrixGetChannel(HUsiMatrix matrix, tUsiString name, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiMatrixGetChannel(
  System.IntPtr matrix,
  System.IntPtr name,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiChannel usiMatrixCreateChannel(HUsiMatrix matrix, tUsiString name, tUsiType datatype, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiMatrixCreateChannel(
  System.IntPtr matrix,
  System.IntPtr name,
  tUsiType datatype,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint16 usiMatrixGetMatrixType(HUsiMatrix matrix, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt16 usiMatrixGetMatrixType(
  System.IntPtr matrix,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiMatrixDeleteChannel(HUsiMatrix matrix, HUsiChannel channel, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiMatrixDeleteChannel(
  System.IntPtr matrix,
  System.IntPtr channel,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiMatrixSetProperty(HUsiMatrix matrix, uint32 key, int32 value, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiMatrixSetProperty(
  System.IntPtr matrix,
  uint key,
  Int32 value,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiChannel usiMatrixGetOrCreateChannel(HUsiMatrix matrix, tUsiString name, tUsiType datatype, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiMatrixGetOrCreateChannel(
  System.IntPtr matrix,
  System.IntPtr name,
  tUsiType datatype,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiMatrixSetEntityOfToBeCreatedChannels(HUsiMatrix matrix, tUsiString channelEntity, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiMatrixSetEntityOfToBeCreatedChannels(
  System.IntPtr matrix,
  System.IntPtr channelEntity,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint64 usiBulkSize64(HUsiAny bulk, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern UInt64 usiBulkSize64(
  System.IntPtr bulk,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiBulkSize(HUsiAny bulk, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiBulkSize(
  System.IntPtr bulk,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiType usiBulkGetType(HUsiAny bulk, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern tUsiType usiBulkGetType(
  System.IntPtr bulk,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiBulkSetRetrievalType(HUsiAny bulk, tUsiType retrievaltype, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiBulkSetRetrievalType(
  System.IntPtr bulk,
  tUsiType retrievaltype,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiBulkGetUnitString(HUsiAny bulk, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiBulkGetUnitString(
  System.IntPtr bulk,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiBulkSetUnitString(HUsiAny bulk, tUsiString unitstring, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiBulkSetUnitString(
  System.IntPtr bulk,
  System.IntPtr unitstring,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiContainer usiBulkGetValues(HUsiAny bulk, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiBulkGetValues(
  System.IntPtr bulk,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiBulkSetValues(HUsiAny bulk, HUsiContainer values, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiBulkSetValues(
  System.IntPtr bulk,
  System.IntPtr values,
ref tUsiStatus usiStatus);

    /// [C_API] extern HUsiContainer usiBulkGetValuesSubset(HUsiAny bulk, uint64 startIndex, uint64 valuesCount, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiBulkGetValuesSubset(
  System.IntPtr bulk,
  ulong startIndex,
  ulong valuesCount,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiBulkSetValuesSubset(HUsiAny bulk, uint64 startIndex, HUsiContainer values, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiBulkSetValuesSubset(
  System.IntPtr bulk,
  ulong startIndex,
  System.IntPtr values,
ref tUsiStatus usiStatus);

    /// [C_API] extern void usiBulkInitialize(HUsiAny bulk, uint64 newBulkLength, tUsiTimeStamp defaultValue, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern void usiBulkInitialize(
  System.IntPtr bulk,
  ulong newBulkLength,
  System.IntPtr defaultValue,
ref tUsiStatus usiStatus);

    /// [C_API] extern uint32 usiDataPluginMgrExportDataPlugins(HUsiDataPluginMgr manager, tUsiString urifilename, tUsiString pluginNames, uint32 exportEncrypted, uint32 adjustExportDate, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint usiDataPluginMgrExportDataPlugins(
  System.IntPtr manager,
  System.IntPtr urifilename,
  System.IntPtr pluginNames,
  uint exportEncrypted,
  uint adjustExportDate,
ref tUsiStatus usiStatus);

    /// [C_API] extern tUsiString usiDataPluginMgrCreateUriString(HUsiDataPluginMgr manager, tUsiString pluginNames, tUsiString storeDefinitions, uint32 exportEncrypted, tUsiStatus* usiStatus)
    [DllImport(usiExDll, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr usiDataPluginMgrCreateUriString(
  System.IntPtr manager,
  System.IntPtr pluginNames,
  System.IntPtr storeDefinitions,
  uint exportEncrypted,
ref tUsiStatus usiStatus);
  }
}
