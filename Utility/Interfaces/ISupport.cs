/*
 * WCF contract for remote control of the desktop: screen capture, clipboard, keyboard and mouse
 * input. Pointer calls come in two forms: one takes coordinates with the ScreenQuality of the
 * image they were picked on, the H264 form takes them with the maxScreenSize of the video stream.
 */
using Utility.Enums;
using System.ServiceModel;

namespace Utility.Interfaces
{
    [ServiceContract]
    public interface ISupport
    {
        [OperationContract]
        string GetScreenShot(ScreenQuality RSQuality, int screenRotation);
        [OperationContract]
        string GetClipboardText();
        [OperationContract]
        void ClearClipboard();
        [OperationContract]
        void SetClipboard(string text);
        /// <summary>
        /// KeyDown and KeyUp are separate calls, so a key such as a modifier can stay held while
        /// other keys are sent.
        /// </summary>
        [OperationContract]
        void KeyDown(string keyCode);
        [OperationContract]
        void KeyUp(string keyCode);
        [OperationContract]
        void RightClick(int x, int y, ScreenQuality RSQuality);
        [OperationContract]
        void RightClickH264(int x, int y, int maxScreenSize);
        [OperationContract]
        void ClickDown(int x, int y, ScreenQuality RSQuality);
        [OperationContract]
        void ClickDownH264(int x, int y, int maxScreenSize);
        [OperationContract]
        void ClickUp(int x, int y, ScreenQuality RSQuality);
        [OperationContract]
        void ClickUpH264(int x, int y, int maxScreenSize);
        [OperationContract]
        void MouseMove(int x, int y, ScreenQuality RSQuality);
        [OperationContract]
        void MouseMoveH264(int x, int y, int maxScreenSize);
        [OperationContract]
        void HandleUnicodeChars(int keyCode);
    }
}
