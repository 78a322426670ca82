/*
 * One part of a message sent between users (the chat control, the HTML text box, the approval
 * notice of the runtimes): the text shown, the hidden text that an action carries, how it is shown
 * and the files attached to it (Base64 content); and the message client that builds and sends
 * such messages.
 */
using System;
using Cyroto.Interfaces;

namespace Cyroto.Interfaces.Interfaces
{
    public enum MessageType
    {
        ChatMessage,
        SendMail
    }

    public enum ContentStyle
    {
        Normal,
        TEXTSTYLE,
        INFOSTYLE,
        // what 016's HTMLParser gives: the chat shows an HTML page as text and keeps the
        // pictures of one with attachments as an information part
        HTML = TEXTSTYLE,
        HTML_ATTACH = INFOSTYLE
    }

    public enum ActionType
    {
        NONE,
        CALLBIZ
    }

    public enum AttachmentType
    {
        IMAGE,
        FACE,
        PIC,
        FILE,
        VEDIO,
        ANIMATEION
    }

    /// <summary>
    /// 附件
    /// </summary>
    [Serializable]
    public class AttachmentItem
    {
        public string FileName;
        public AttachmentType ItemType;
        public string Content;
    }

    /// <summary>
    /// 消息内容
    /// </summary>
    [Serializable]
    public class ContentStruct
    {
        public string DisplayText;
        public string HidenText;
        public ContentStyle ViewStyle;
        public ActionType Action;
        public AttachmentItem[] Attachments;
    }

    /// <summary>
    /// 消息客户端
    /// </summary>
    public interface IMessager
    {
        string GenerateUserXML(AuthUnitStruct Users);
        string GenerateMessageXML(MessageType MessageTypeFlag, AuthUnitStruct Sender, AuthUnitStruct Receiver, ContentStruct[] Contents);
        bool SendMessage(string ReceiverXML, string MessageXML);
    }
}
