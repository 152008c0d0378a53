/*
 * Stand-in for Windows' comctl32.dll, which Mono does not have. The build compiles it into
 * libcomctl32.so beside the program, where Mono finds the DllImport of "comctl32.dll".
 * It holds the one entry ImageAlignButton calls, DllGetVersion, and reports common controls
 * version 5: Mono's Windows Forms draws no themed image-list buttons, so the button takes its
 * Image property path.
 */

struct DllVersionInfo
{
	int Size;
	int MajorVersion;
	int MinorVersion;
	int BuildNumber;
	int PlatformId;
};

int DllGetVersion(struct DllVersionInfo *info)
{
	info->MajorVersion = 5;
	info->MinorVersion = 0;
	return 0;
}
