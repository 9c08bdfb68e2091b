// Stand-in for the iOS store-review prompt plug-in (no iOS runs here): this build is Android, so the request does nothing.
public static class iOSReviewRequest
{
    public static void Request() { }
}
