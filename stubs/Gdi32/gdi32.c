/* Stand-in for Windows' gdi32.dll (CreateRoundRectRgn) on Mono: returns a plain rectangular region made by
   libgdiplus, which is what Mono's Region.FromHrgn takes as a region handle. Built as libGdi32.so beside the exe. */
typedef struct { int X, Y, Width, Height; } GpRect;
extern int GdipCreateRegionRectI(const GpRect *rect, void **region);

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
    GpRect rect = { left, top, right - left, bottom - top };
    void *region = 0;
    GdipCreateRegionRectI(&rect, &region);
    return region;
}
