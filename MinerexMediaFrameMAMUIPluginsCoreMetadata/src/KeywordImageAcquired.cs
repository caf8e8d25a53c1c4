/*
 * Callback type passing a keyword image, its picture and an exception argument.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    using System;
    using System.Drawing;

    internal delegate void KeywordImageAcquired(KeywordImage keywordImage, Image image, Exception exceptionInfo);
}
