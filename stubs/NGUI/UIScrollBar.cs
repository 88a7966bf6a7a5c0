// Stand-in for NGUI's UIScrollBar: a slider used as a scroll bar.
public class UIScrollBar : UISlider
{
}
