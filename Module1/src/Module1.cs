/*
 * Supports a mixed managed and native module. It tracks how far the module, loader and app-domain
 * startup have gone, counts app domains, and runs exit callbacks and native runtime teardown when
 * the process exits or the last domain unloads. Startup goes through InitializeModule, which
 * counts the domain and keeps a stage message in a GCHandle-backed slot; on any exception it
 * undoes the count and logs that message. The same slot pattern, a GCHandle value in the first
 * four bytes of a native struct, lets native structures hold managed web-interface objects. The
 * remaining helpers reach native strings, archives and arrays through fixed byte offsets and the
 * imported native functions, and raise native exceptions on bad input.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using NativeInterop;
using Minerex.MediaFrame;
internal partial class Module1 {
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the life of the app
	/// domain, so native code may hold pointers to them. This one is a once-flag: OnAppDomainUnload
	/// swaps in 1 with Interlocked.Exchange, and only the caller that saw 0 runs teardown, so a
	/// repeated unload notification does nothing until ResetExitHandlerEntered sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitHandlerEntered;
	/// <summary>
	/// Startup progress markers. Each Reset method below writes the zero value back into one of
	/// them, so that stage reads as not started.
	/// </summary>
	[FixedAddressValueType]
	internal static c.Progress.State appDomainProgress;
	[FixedAddressValueType]
	internal static bool exitRegistered;
	[FixedAddressValueType]
	internal static c.Progress.State moduleProgress;
	/// <summary>
	/// Must be nonzero for OnAppDomainUnload to act at all. ResetUnloadHookCount sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadHookCount;
	[FixedAddressValueType]
	internal static c.Progress.State loaderProgress;
	[FixedAddressValueType]
	internal static c.Progress.State registrationProgress;
	/// <summary>
	/// Capacity, in entries, of the app domain exit list. It is set to 32 when
	/// _initatexit_app_domain allocates the 128-byte block, which gives 4 bytes per entry.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	[FixedAddressValueType]
	internal static c.ModuleTokenBox thisModuleToken;
	/// <summary>
	/// Start of the app domain exit list, stored in encoded form. While begin equals end, the list
	/// holds no callbacks.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;
	[DllImport("")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _getFiberPtrId();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int p0);
	[DllImport("")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern void __security_init_cookie();
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void LogErrorWithException(string p0, Exception p1);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void LogMessage(string p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ClearLogState();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void LogNestedException(Exception p0, Exception p1);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AddProcessExitHandler(EventHandler p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encode_pointer(void* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _decode_pointer(void* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encoded_null();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
	/// <summary>
	/// ThisCall imports take the native object that the call acts on as their first argument, so p0
	/// must point at a live, constructed instance of the named type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* GetStringBuffer(StringDataBlock* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DestroyStringData(StringDataBlock* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int GetStringLength(StringDataBlock* p0);
	/// <summary>
	/// The native result is a single byte, marshalled to bool through I1.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.I1)]
	public unsafe static extern bool IsStringEmpty(StringDataBlock* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* CloneString(NativeValue* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* AssignString(NativeValue* p0, NativeValue* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* AssignCharString(NativeValue* p0, char* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void ReleaseString(NativeValue* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* AppendString(NativeValue* p0, NativeValue* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* AppendCharString(NativeValue* p0, char* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int CompareWithChars(NativeValue* p0, char* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern StringDataBlock* InitStringWithManager(StringDataBlock* p0, IAtlStringMgr* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void FreeStringBuffer(StringDataBlock* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int GetCharLength(char* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void FormatStringBuffer(StringDataBlock* p0, char* p1, int p2, char* p3, int p4);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern NativeValue* CloneStringWithManager(NativeValue* p0, IAtlStringMgr* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern IAtlStringMgr* GetStringManager(NativeValue* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int CompareStringWith(NativeValue* p0, char* p1);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* AllocateMemory(uint p0);
	/// <summary>
	/// Returns the number of bytes actually read. WriteMetadataEntries compares this against the
	/// requested count.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint ReadArchiveBytes(CArchive* p0, void* p1, uint p2);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void WriteArchiveBytes(CArchive* p0, void* p1, uint p2);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint GetArchivePosition(CArchive* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void SeekArchive(CArchive* p0, uint p1);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern long _time64(long* p0);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AfxThrowInvalidArgException();
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void ReadArchiveString(CArchive* p0, NativeValue* p1, int p2);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AfxThrowOleException(int p0);
	/// <summary>
	/// Reports failure through its return code rather than by throwing. SafeCopyMemory turns that
	/// code into an exception.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern AFX_MAINTAIN_STATE2* InitMaintainState(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringArray* ConstructStringArray(CStringArray* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void SetStringArrayAt(CStringArray* p0, int p1, NativeValue* p2);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DestroyStringArray(CStringArray* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void delete(void* p0);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CPlex* AllocatePlexBlock(CPlex** p0, uint p1, uint p2);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void FreePlexBlock(CPlex* p0);
	[DllImport("", CallingConvention = CallingConvention.ThisCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CRuntimeClass* GetRuntimeClass(CObject* p0);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void FreeMemory(void* p0);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void AfxThrowMemoryException();
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint ComputeStringHash(char* p0);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int AfxMessageBox(char* p0, uint p1, uint p2);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int AfxDeactivateActCtx(uint p0, uint p1);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void AfxThrowArchiveException(int p0, char* p1);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint GetTickCount();
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int _localtime64_s([Out] tm* p0, long* p1);
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern IAtlStringMgr* AfxGetStringManager();
	[DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);
	[DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* AllocateZeroedMemory(uint p0);
	[DllImport("")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public unsafe static extern AFX_MODULE_STATE* AfxGetStaticModuleState();
	/// <summary>
	/// Returns false only when __native_dllmain_reason is 0 or 1 and __native_vcclrit_reason is
	/// still uint.MaxValue; every other combination returns true. For example, reasons (1,
	/// MaxValue) pass both early checks and reach the final test, which yields false. Reasons
	/// (MaxValue, anything) return true at the first check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	internal static bool IsNativeRuntimeUnloading() {
		int dllMainSet;
		// uint.MaxValue marks a reason that has not been recorded.
		if (__native_dllmain_reason == uint.MaxValue) {
			dllMainSet = 0;
		} else {
			dllMainSet = 1;
		}
		if ((byte)dllMainSet == 0) {
			return true;
		}
		int vcclritSet;
		if (__native_vcclrit_reason == uint.MaxValue) {
			vcclritSet = 0;
		} else {
			vcclritSet = 1;
		}
		if ((byte)vcclritSet != 0) {
			return true;
		}
		int result;
		// result is 1, meaning true, when the dllmain reason is any value other than 0 or 1.
		if ((byte)((__native_dllmain_reason == 1u) ? 1 : 0) == 0 && (byte)((__native_dllmain_reason == 0u) ? 1 : 0) == 0) {
			result = 1;
		} else {
			result = 0;
		}
		return (byte)result != 0;
	}
	/// <summary>
	/// Has the int-returning, cookie-taking shape of an exit callback. It performs no teardown and
	/// always returns 0.
	/// </summary>
	internal unsafe static int NoOpExitCallback(void* cookie) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}
	/// <summary>
	/// True when per-process state exists but its initialized flag is clear. It is also true when
	/// native state exists, its flag is clear and native startup is still uninitialized. Because of
	/// short-circuit evaluation, each flag is read only after HasPerProcess or HasNative reports
	/// true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	internal static bool ShouldRunExitHandlers() {
		int result;
		if (HasPerProcess() && !initializedPerProcess || HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized) {
			result = 1;
		} else {
			result = 0;
		}
		return (byte)result != 0;
	}
	internal static void ResetUnloadHookCount() {
		unloadHookCount = 0;
	}
	internal static void ResetExitHandlerEntered() {
		exitHandlerEntered = 0;
	}
	internal static void ResetExitRegistered() {
		exitRegistered = false;
	}
	internal static void ResetLoaderProgress() {
		loaderProgress = default(c.Progress.State);
	}
	internal static void ResetModuleProgress() {
		moduleProgress = default(c.Progress.State);
	}
	internal static void ResetRegistrationProgress() {
		registrationProgress = default(c.Progress.State);
	}
	internal static void ResetAppDomainProgress() {
		appDomainProgress = default(c.Progress.State);
	}
	/// <summary>
	/// The message is stored before the call. If InitializeDefaultAppDomain throws, any handler
	/// that reads the slot afterwards, such as the catch blocks in InitializeModule, logs the text
	/// for this stage.
	/// </summary>
	internal unsafe static void FailAppDomainInit(c.LanguageSupport* languageSupport) {
		SetHandleMessage((HandleSlot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomain();
	}
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(c.LanguageSupport* languageSupport) {
		SetHandleMessage((HandleSlot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		AddProcessExitHandler(new EventHandler(OnAppDomainUnload));
	}
	internal static void RunAppExitCallback() {
		_app_exit_callback();
	}
	/// <summary>
	/// Runs the exit callback, then clears the per-process and native flags. _cexit runs and the
	/// native startup state is reset only when native init came from the static constructor;
	/// otherwise the native startup state is left as it is. Always returns 0.
	/// </summary>
	internal unsafe static int OnProcessExit(void* cookie) {
		_exit_callback();
		initializedPerProcess = false;
		if (initializedNativeFromCctor) {
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			initializedNativeFromCctor = false;
		}
		initializedNative = false;
		return 0;
	}
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments) {
		if (unloadHookCount != 0 && Interlocked.Exchange(ref exitHandlerEntered, 1) == 0) {
			// The outcome is captured now, so the decision rests on this call's own decrement
			// rather than on a later read of domainCount.
			bool result = Interlocked.Decrement(ref domainCount) == 0;
			_app_exit_callback();
			if ((byte)(result ? 1 : 0) != 0) {
				UninitializeDefaultDomain();
			}
		}
	}
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupAfterFailure(c.LanguageSupport* languageSupport, Exception innerException) {
		try {
			bool isLast = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (isLast) {
				UninitializeDefaultDomain();
			}
		} catch (RuntimeWrappedException) {
			LogNestedException(innerException, null);
		} catch (Exception ex) {
			LogNestedException(innerException, ex);
		}
	}
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeModule(c.LanguageSupport* languageSupport) {
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			SetHandleMessage((HandleSlot*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The increment sits in the finally of an empty try inside a constrained region, so an
			// asynchronous abort cannot fall between it and setting counted. counted then tells
			// the catch blocks whether there is a count to undo.
			try {
			} finally {
				Interlocked.Increment(ref domainCount);
				counted = true;
			}
			// Any exception from here on is caught below. It is logged with whatever message the
			// slot holds at that point, that is, the message set by the last stage that stored
			// one.
			InitializeCore(languageSupport);
		} catch (RuntimeWrappedException) {
			if (counted) {
				CleanupAfterFailure(languageSupport, null);
			}
			LogErrorWithException(GetHandleMessage((HandleSlot*)languageSupport), null);
		} catch (Exception ex) {
			if (counted) {
				CleanupAfterFailure(languageSupport, ex);
			}
			LogErrorWithException(GetHandleMessage((HandleSlot*)languageSupport), ex);
		}
	}
	/// <summary>
	/// The language-support struct begins with a handle slot. This allocates that slot's handle,
	/// and FreeLanguageSupport releases it.
	/// </summary>
	internal unsafe static c.LanguageSupport* AllocateLanguageSupport(c.LanguageSupport* languageSupport) {
		AllocateHandleSlot((HandleSlot*)languageSupport);
		return languageSupport;
	}
	internal unsafe static void FreeLanguageSupport(c.LanguageSupport* languageSupport) {
		FreeHandleSlot((HandleSlot*)languageSupport);
	}
	[DebuggerStepThrough]
	internal unsafe static HandleSlot* AllocateHandleSlot(HandleSlot* slot) {
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)value.ToPointer();
		return slot;
	}
	[DebuggerStepThrough]
	internal unsafe static void FreeHandleSlot(HandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)slot = 0;
	}
	[DebuggerStepThrough]
	internal unsafe static HandleSlot* SetHandleMessage(HandleSlot* slot, string s) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = s;
		return slot;
	}
	/// <summary>
	/// Returns the slot's current target as a string. This is null if no message was set since
	/// allocation.
	/// </summary>
	internal unsafe static string GetHandleMessage(HandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}
	internal unsafe static void RegisterAppDomainExit() {
		_atexit_m_appdomain(&UninitializeModule);
	}
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.I1)]
	internal static bool EnsureAtexitInitialized() {
		if (!IsGlobalLockInitialized()) {
			InitializeGlobalLock();
		}
		return IsGlobalLockInitialized();
	}
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m() {
		bool flag = true;
		int result = 0;
		if (EnsureAtexitInitialized() == flag) {
			IntPtr p = Marshal.AllocHGlobal(128);
			onExitBegin = (delegate*<void>*)_encode_pointer(p.ToPointer());
			onExitEnd = onExitBegin;
			exitListSize = 32u;
			result = 1;
		}
		return result;
	}
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain() {
		bool flag = true;
		if (EnsureAtexitInitialized() == flag) {
			IntPtr p = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(p.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}
	[DebuggerStepThrough]
	internal unsafe static ValueType GetHandleValue(c.ModuleTokenBox* box) {
		uint handle = (uint)(*(int*)box);
		if (handle != 0) {
			IntPtr value = new IntPtr(handle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle() {
		// Gives the module whose metadata tokens ResolveFunctionPointer resolves.
		return typeof(c.ThisModule).Module.ModuleHandle;
	}
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
		IntPtr ptr;
		RuntimeMethodHandle runtimeMethodHandle;
		ModuleHandle moduleHandle = GetThisModuleHandle();
		runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		ptr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)ptr.ToPointer();
	}
	/// <summary>
	/// The body is empty, so calling this overload releases nothing.
	/// </summary>
	internal unsafe static void delete(void* _P, void* _A) {
	}
	/// <summary>
	/// Every path raises. The single HRESULT value compared below goes to AfxThrowMemoryException,
	/// and any other value goes to AfxThrowOleException, so passing a success code still raises an
	/// OLE exception.
	/// </summary>
	internal static void ThrowIfFailed(int hr) {
		if (hr == -2147024882) {
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}
	/// <summary>
	/// Copies _N bytes from _S2 into _S1, whose capacity is _S1max, through memcpy_s, and maps the
	/// return code. Codes 0 and 80 return normally, 12 raises a memory exception, and 22, 34 and
	/// every other code raise an invalid-argument exception.
	/// </summary>
	internal unsafe static void SafeCopyMemory(void* _S1, uint _S1max, void* _S2, uint _N) {
		switch (memcpy_s(_S1, _S1max, _S2, _N)) {
		default:
			AfxThrowInvalidArgException();
			return;
		case 22:
		case 34:
			AfxThrowInvalidArgException();
			return;
		case 12:
			AfxThrowMemoryException();
			return;
		case 0:
		case 80:
			break;
		}
	}
	/// <summary>
	/// The field's string member starts four bytes into the field, and only that string is
	/// released.
	/// </summary>
	internal unsafe static void ReleaseStringAt(SMetadataEntry.SMetadataField* name) {
		ReleaseString((NativeValue*)((nint)name + 4));
	}
	[return: MarshalAs(UnmanagedType.I1)]
	internal unsafe static bool TryGetServiceState(CMediaFrameWebProxy* proxy, SIdentity.EServiceState* state) {
		Enum @enum;
		bool result = true;
		try {
			@enum = (Enum)GetAskInterface((AskHandleSlot*)(*(int*)proxy + 72)).GetState();
			if ((int)(ServiceState)(object)@enum == 0) {
				*(int*)state = 1;
			} else if ((int)(ServiceState)(object)@enum == 1) {
				*(int*)state = 0;
			} else if ((int)(ServiceState)(object)@enum == 2) {
				*(int*)state = 2;
			}
		} catch (Exception value) {
			Console.WriteLine(value);
			result = false;
		}
		return result;
	}
	[return: MarshalAs(UnmanagedType.I1)]
	internal unsafe static bool IsProxyReady(CMediaFrameWebProxy* proxy) {
		// Passes the address four bytes past the one stored in the proxy's first word, with both
		// flags true, and returns CheckProxyState's answer.
		return CheckProxyState(proxy, *(int*)proxy + 4, true, true);
	}
	[return: MarshalAs(UnmanagedType.I1)]
	internal unsafe static bool StringsEqual(NativeValue* str1, NativeValue* str2) {
		return (byte)((CompareStringWith(str1, GetStringBuffer((StringDataBlock*)str2)) == 0) ? 1 : 0) != 0;
	}
	[DebuggerStepThrough]
	internal unsafe static void FreeMetadataHandle(MetadataHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)slot = 0;
	}
	[DebuggerStepThrough]
	internal unsafe static MetadataHandleSlot* SetMetadataInterface(MetadataHandleSlot* slot, Minerex.MediaFrame.WebApi.Proxy.MetadataWebInterface target) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = target;
		return slot;
	}
	/// <summary>
	/// The cast returns null for an empty target and throws InvalidCastException if the target is
	/// an object of another type.
	/// </summary>
	internal unsafe static Minerex.MediaFrame.WebApi.Proxy.MetadataWebInterface GetMetadataInterface(MetadataHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (Minerex.MediaFrame.WebApi.Proxy.MetadataWebInterface)gCHandle.Target;
	}
	[DebuggerStepThrough]
	internal unsafe static void FreeAskHandle(AskHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)slot = 0;
	}
	[DebuggerStepThrough]
	internal unsafe static AskHandleSlot* SetAskInterface(AskHandleSlot* slot, Minerex.MediaFrame.WebApi.Proxy.AskWebInterface target) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = target;
		return slot;
	}
	/// <summary>
	/// TryGetServiceState calls this, and its catch block also covers a cast failure here.
	/// </summary>
	internal unsafe static Minerex.MediaFrame.WebApi.Proxy.AskWebInterface GetAskInterface(AskHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (Minerex.MediaFrame.WebApi.Proxy.AskWebInterface)gCHandle.Target;
	}
	[DebuggerStepThrough]
	internal unsafe static void FreeResolverHandle(ResolverHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)slot = 0;
	}
	[DebuggerStepThrough]
	internal unsafe static ResolverHandleSlot* SetResolverInterface(ResolverHandleSlot* slot, Minerex.MediaFrame.WebApi.Proxy.ResolverWebInterface target) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = target;
		return slot;
	}
	internal unsafe static Minerex.MediaFrame.WebApi.Proxy.ResolverWebInterface GetResolverInterface(ResolverHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (Minerex.MediaFrame.WebApi.Proxy.ResolverWebInterface)gCHandle.Target;
	}
	[DebuggerStepThrough]
	internal unsafe static void FreeAssetHandle(AssetHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)slot = 0;
	}
	[DebuggerStepThrough]
	internal unsafe static AssetHandleSlot* SetAssetInterface(AssetHandleSlot* slot, Minerex.MediaFrame.WebApi.Proxy.AssetWebInterface target) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = target;
		return slot;
	}
	internal unsafe static Minerex.MediaFrame.WebApi.Proxy.AssetWebInterface GetAssetInterface(AssetHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (Minerex.MediaFrame.WebApi.Proxy.AssetWebInterface)gCHandle.Target;
	}
	[DebuggerStepThrough]
	internal unsafe static ProxyHandleSlot* SetProxyInterface(ProxyHandleSlot* slot, Minerex.MediaFrame.WebApi.Proxy.ProxyWebInterface target) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = target;
		return slot;
	}
	internal unsafe static Minerex.MediaFrame.WebApi.Proxy.ProxyWebInterface GetProxyInterface(ProxyHandleSlot* slot) {
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)value;
		return (Minerex.MediaFrame.WebApi.Proxy.ProxyWebInterface)gCHandle.Target;
	}
	/// <summary>
	/// The store keeps its element count at offset 8 and its element base address at offset 4.
	/// Elements are 28 bytes apart, so index 2 maps to base + 56. An index outside 0 to count - 1
	/// raises an invalid-argument exception.
	/// </summary>
	internal unsafe static SSearchFilter* GetSearchFilterAt(SearchFilterStore* store, int nIndex) {
		if (nIndex >= 0 && nIndex < *(int*)((nint)store + 8)) {
			return (SSearchFilter*)(nIndex * 28 + *(int*)((nint)store + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}
	/// <summary>
	/// Destroys each 64-byte entry in order, frees the block and clears the pointer. With a count
	/// of 3, the entries at base + 0, base + 64 and base + 128 are destroyed. The words at offsets
	/// 8 and 12 are zeroed even when no block was allocated, which leaves the buffer empty.
	/// </summary>
	internal unsafe static void ReleaseSearchFilterEntries(SearchFilterBuffer* buffer) {
		SearchFilterBuffer* data = (SearchFilterBuffer*)((nint)buffer + 4);
		if (*(int*)data != 0) {
			int offset = 0;
			int index = 0;
			SearchFilterBuffer* count = (SearchFilterBuffer*)((nint)buffer + 8);
			if (0 < *(int*)count) {
				do {
					// The entry address is the block address plus a running offset that grows by
					// 64 per entry. The count at offset 8 is reread on each pass.
					DestroySearchFilterEntry(*(int*)data + offset);
					index++;
					offset += 64;
				} while (index < *(int*)count);
			}
			FreeMemory((void*)*(int*)data);
			*(int*)data = 0;
		}
		*(int*)((nint)buffer + 12) = 0;
		*(int*)((nint)buffer + 8) = 0;
	}
	/// <summary>
	/// Writes at the index equal to the current size, which makes SetIdentityAt grow the array by
	/// one. With a size of 5, the element goes to index 5, the size becomes 6 and 5 is returned.
	/// </summary>
	internal unsafe static int AppendIdentity(IdentityArray* array, SIdentity* newElement) {
		int index = *(int*)((nint)array + 8);
		SetIdentityAt(array, index, newElement);
		return index;
	}
	/// <summary>
	/// Moves nCount 28-byte fields between the array and the archive, one call per chunk. When bit
	/// 0 of the archive's flag word at offset 24 is set, the fields are filled by reading;
	/// otherwise they are written. A null array is rejected unless nCount is 0.
	/// </summary>
	internal unsafe static void WriteMetadataEntries(CArchive* ar, SMetadataEntry.SMetadataField* pElements, int nCount) {
		if (nCount != 0 && pElements == null) {
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) != 0) {
			uint remaining = (uint)nCount;
			SMetadataEntry.SMetadataField* ptr = pElements;
			if ((uint)nCount <= 0) {
				return;
			}
			uint expected;
			while (true) {
				// Chunks are capped at 76695844 elements. Since 76695844 × 28 = 2147483632, which
				// is below int.MaxValue, the byte count cannot overflow. For 100000000 elements
				// this takes two passes: 76695844, then 23304156.
				uint count = ((remaining >= 76695844) ? 76695844u : remaining);
				uint byteCount = count * 28;
				expected = byteCount;
				// A read that returns fewer bytes than requested raises an archive exception with
				// code 3 and no file name.
				if (ReadArchiveBytes(ar, ptr, expected) != expected) {
					AfxThrowArchiveException(3, null);
				}
				remaining -= count;
				ptr = (SMetadataEntry.SMetadataField*)((nint)ptr + byteCount);
				if (remaining <= 0) {
					break;
				}
			}
		} else {
			uint remaining = (uint)nCount;
			SMetadataEntry.SMetadataField* ptr = pElements;
			if ((uint)nCount <= 0) {
				return;
			}
			while (true) {
				uint count2 = ((remaining >= 76695844) ? 76695844u : remaining);
				uint byteCount2 = count2 * 28;
				WriteArchiveBytes(ar, ptr, byteCount2);
				remaining -= count2;
				ptr = (SMetadataEntry.SMetadataField*)((nint)ptr + byteCount2);
				if (remaining <= 0) {
					break;
				}
			}
		}
	}
	/// <summary>
	/// A negative index raises invalid-argument. An index at or past the size stored at offset 8
	/// first grows the array to index + 1 through SetIdentityArraySize, with -1 as its third
	/// argument. Elements are 12 bytes: the strings at offsets 0 and 4 each go through AppendString
	/// with the stored element as destination, and the int at offset 8 is copied directly.
	/// </summary>
	internal unsafe static void SetIdentityAt(IdentityArray* array, int nIndex, SIdentity* newElement) {
		if (nIndex < 0) {
			AfxThrowInvalidArgException();
		}
		if (nIndex >= *(int*)((nint)array + 8)) {
			SetIdentityArraySize(array, nIndex + 1, -1);
		}
		SIdentity* ptr = (SIdentity*)(nIndex * 12 + *(int*)((nint)array + 4));
		AppendString((NativeValue*)ptr, (NativeValue*)newElement);
		AppendString((NativeValue*)((nint)ptr + 4), (NativeValue*)((nint)newElement + 4));
		*(int*)((nint)ptr + 8) = *(int*)((nint)newElement + 8);
	}
	/// <summary>
	/// Uses the same index and growth rules with 16-byte elements. The element holds a string at
	/// offset 0 and an int at offset 4, then a nested pair of strings at offsets 8 and 12, filled
	/// from the source's nested part at its own offset 8.
	/// </summary>
	internal unsafe static void SetRegisteredTypeAt(RegisteredTypeArray* pVector, int nIndex, SRegisteredTypeDescriptor* newElement) {
		if (nIndex < 0) {
			AfxThrowInvalidArgException();
		}
		if (nIndex >= *(int*)((nint)pVector + 8)) {
			SetRegisteredTypeArraySize(pVector, nIndex + 1, -1);
		}
		SRegisteredTypeDescriptor* ptr = (SRegisteredTypeDescriptor*)(nIndex * 16 + *(int*)((nint)pVector + 4));
		AppendString((NativeValue*)ptr, (NativeValue*)newElement);
		*(int*)((nint)ptr + 4) = *(int*)((nint)newElement + 4);
		SRegisteredTypeDescriptor.SRegisteredType* source = (SRegisteredTypeDescriptor.SRegisteredType*)((nint)newElement + 8);
		ptr = (SRegisteredTypeDescriptor*)((nint)ptr + 8);
		AppendString((NativeValue*)ptr, (NativeValue*)source);
		AppendString((NativeValue*)((nint)ptr + 4), (NativeValue*)((nint)source + 4));
	}
}
