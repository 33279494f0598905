/*
 * Shrinks the primary screen's size to fit within 1400 by 470 while keeping its width-to-height
 * ratio, reading the screen afresh on every call. ClampedWidth and ClampedHeight repeat the same
 * loop and return one side each, so their limits must stay equal.
 */
using System;
using System.Windows;
using System.Windows.Forms;

public sealed class ScreenSizing
{
	public static int ClampedWidth()
					{
						float mw = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
						float mh = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

						try
						{
							// Capping one side can leave the other too big, so the loop repeats:
							// 1920x1080 becomes 1400x787.5, then 835.6x470.
							while (mw > 1400f || mh > 470f)
							if (mw > 1400f)
										{
											mw = 1400f;
											mh = mw/GetAspectRatio();
										}
								else if (mh > 470f)
										{
											mh = 470f;
											mw = mh*GetAspectRatio();
										}
						}
						catch (Exception ex)
						{
							// Both methods fall back to 480 by 320 on any exception.
							mw = 480f;
							mh = 320f;

							LoggerdotNET.Logger.LogException(ex);
						}
						
						return (int)mw;
					}
public static float GetAspectRatio()
					{
						float mw = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
						float mh = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

						return mw / mh;
					}
public static int ClampedHeight()
					{
						float mw = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
						float mh = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

						try
						{
							while (mw > 1400f || mh > 470f)
							if (mw > 1400f)
										{
											mw = 1400f;
											mh = mw/GetAspectRatio();
										}
								else if (mh > 470f)
										{
											mh = 470f;
											mw = mh*GetAspectRatio();
										}
						}
						catch (Exception ex)
						{
							mw = 480f;
							mh = 320f;

							LoggerdotNET.Logger.LogException(ex);
						}

						return (int)mh; 
					}
}
