/*
 * Stand-in for jserial3.dll, the native licence library that Admin/sbwFunctionControle.cs
 * calls through [DllImport("jserial3.dll")]. It holds no licence logic and always refuses:
 *   VerifySerial1 gives -1 (neither -5 nor 1, so every check fails),
 *   GetFunction1 and GetTime1 give 0 and leave the caller's buffer untouched (no function
 *   string, no date).
 * The run script builds it as 001_Web/src/bin/libjserial3.so, where Mono looks for it
 * under the imported name.
 */
int VerifySerial1(const char *sSerial, const char *sProdID, const char *sName, const char *sUserID)
{
	return -1;
}

int GetFunction1(const char *sSerial, unsigned char *sFunction)
{
	return 0;
}

int GetTime1(const char *sSerial, unsigned char *sDate)
{
	return 0;
}
