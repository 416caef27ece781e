/*
 * Streams a file by pairing each stream's SIFileSource, opened from the stream URL, with an
 * SIFileRtpSink, then adds two sink-specific lines to the base SDP description.
 */
using Soft.Net.Media;
using System.Text;

namespace SIFileStreaming
{
  internal class SIFileMediaSubsession : FileMediaSubsession
  {
    public SIFileMediaSubsession(string fileName)
      : base(fileName)
    {
    }

    protected override RtpSink CreateRtpSink(FramedSource source)
    {
      // The cast throws unless the source is an SIFileSource, as CreateStreamSource returns.
      return new SIFileRtpSink((SIFileSource) source);
    }

    protected override FramedSource CreateStreamSource(int streamId)
    {
      return new SIFileSource(this.StreamUrl);
    }

    protected override Soft.Net.MediaDescription GetSdpLinesFromRtpSink(RtpSink rtpSink, FramedSource source, int streamId)
    {
      Soft.Net.MediaDescription sdpLinesFromRtpSink = base.GetSdpLinesFromRtpSink(rtpSink, source, streamId);
      SIFileRtpSink siFileRtpSink = rtpSink as SIFileRtpSink;
      // Other sink types get the base SDP unchanged.
      if (siFileRtpSink != null)
      {
        // Fills a looked-up format string with the sink's header start and end sequence numbers.
        sdpLinesFromRtpSink.Add(new Soft.Net.SessionDescriptionLine(string.Format(SdpStrings.SdpFormatStrings.GetString(37214), siFileRtpSink.HeaderStartSeqNumber, siFileRtpSink.HeaderEndSeqNumber)));
        sdpLinesFromRtpSink.Add(new Soft.Net.SessionDescriptionLine(string.Format(SdpStrings.SdpFormatStrings.GetString(37266), siFileRtpSink.FrameRate)));
      }
      return sdpLinesFromRtpSink;
    }
  }
}
