// Stands in for the Win32 calls of the capture library's native module (kernel32 waits and
// events, the C heap, GDI drawing). Memory is real; GDI objects are handles that draw nothing;
// no grabber ever signals, so waits time out.
using System;
using System.Runtime.InteropServices;
using CaptureNative;

public static unsafe class Module1
{
    private const uint WAIT_TIMEOUT = 258u;
    private const uint WAIT_FAILED = 0xFFFFFFFFu;
    private const uint ERROR_INVALID_PARAMETER = 87u;
    [ThreadStatic] private static uint lastError;

    public static void* malloc(uint size) => (void*)Marshal.AllocHGlobal((IntPtr)size);

    public static void free(void* p)
    {
        if (p != null)
            Marshal.FreeHGlobal((IntPtr)p);
    }

    public static void* AllocateMemory(uint size) => malloc(size);

    /// <summary>
    /// Frame buffer allocation; the buffer's address is kept in 32 bits.
    /// </summary>
    public static int aah(uint size) => (int)(long)Marshal.AllocHGlobal((IntPtr)size);

    public static void aai(void* p) => free(p);

    /// <summary>
    /// Returns at once, even for an INFINITE wait, whereas the kernel32 call blocks until an object
    /// is signalled or the time runs out.
    /// </summary>
    public static uint WaitForMultipleObjects(uint count, void** handles, int waitAll, uint milliseconds)
    {
        if (count == 0 || handles == null)
        {
            lastError = ERROR_INVALID_PARAMETER;
            return WAIT_FAILED;
        }
        return WAIT_TIMEOUT;
    }

    public static int SetEvent(void* handle) => handle != null ? 1 : 0;

    public static int CloseHandle(int handle) => handle != 0 ? 1 : 0;

    public static uint GetLastError() => lastError;

    private static void* NewHandle() => (void*)Marshal.AllocHGlobal(8);

    public static void* CreatePen(int style, int width, uint color) => NewHandle();

    public static void* CreateSolidBrush(uint color) => NewHandle();

    public static NativeFont* CreateFontW(int height, int width, int escapement, int orientation, int weight, uint italic,
        uint underline, uint strikeOut, uint charSet, uint outPrecision, uint clipPrecision, uint quality, uint pitchAndFamily,
        char* faceName) => (NativeFont*)NewHandle();

    public static int DeleteDC(NativeDeviceContext* dc)
    {
        free(dc);
        return 1;
    }

    public static int DeleteObject(void* obj)
    {
        free(obj);
        return 1;
    }

    /// <summary>
    /// Always null here, whereas GDI's SelectObject returns the object previously selected into the
    /// context.
    /// </summary>
    public static void* SelectObject(NativeDeviceContext* dc, void* obj) => null;

    public static int MoveToEx(NativeDeviceContext* dc, int x, int y, void* previous) => 1;

    public static int LineTo(NativeDeviceContext* dc, int x, int y) => 1;

    public static int SetArcDirection(NativeDeviceContext* dc, int direction) => 1;

    public static int Arc(NativeDeviceContext* dc, int left, int top, int right, int bottom, int xStart, int yStart, int xEnd, int yEnd) => 1;

    public static int Pie(NativeDeviceContext* dc, int left, int top, int right, int bottom, int xStart, int yStart, int xEnd, int yEnd) => 1;

    public static uint SetBkColor(NativeDeviceContext* dc, uint color) => 0;

    public static uint SetTextColor(NativeDeviceContext* dc, uint color) => 0;

    public static int TextOutW(NativeDeviceContext* dc, int x, int y, char* text, int length) => 1;

    public static NativeDeviceContext* GetDC(NativeWindow* hwnd) => (NativeDeviceContext*)NewHandle();

    public static int ReleaseDC(NativeWindow* hwnd, NativeDeviceContext* dc)
    {
        free(dc);
        return 1;
    }

    public static NativeDeviceContext* CreateCompatibleDC(NativeDeviceContext* dc) => (NativeDeviceContext*)NewHandle();

    public static NativeBitmap* CreateCompatibleBitmap(NativeDeviceContext* dc, int width, int height) => (NativeBitmap*)NewHandle();
}
