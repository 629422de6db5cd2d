/*
 * Builds, on the first request only, a client-side accordion menu from the xpGrid_Functions table.
 * Page_Load counts the entries whose parent is "00" and sizes the menu from that count.
 * CreateFrist then returns the sliding and scrolling JavaScript, the CSS and the opening outer
 * container. Page_Load adds one absolutely positioned panel per top-level entry, each holding that
 * entry's children with their URLs, and registers the whole string as one client script block. In
 * the browser, a header click runs showme, which moves panels with setTimeout steps, and a child
 * click sends parent.mainFrame to the child's link.
 */
namespace EntPerson.QyAndRy.Page
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// FuncNav 的摘要说明。
	/// </summary>
	public class FuncNav : System.Web.UI.UserControl
	{
		/// <summary>
		/// reader carries the top-level queries on dhNext and reader1 the child queries on dhNext1.
		/// Both are fields so that the finally block in Page_Load can close whichever is still
		/// open.
		/// </summary>
		protected System.Data.Common.DbDataReader	reader;
		protected System.Data.Common.DbDataReader	reader1;

		public string UserID = "sa"; 

		/// <summary>
		/// FuncNav 构造函数
		/// </summary>
		public FuncNav()
		{
		}

		#region 绘制菜单函数
		/// <summary>
		/// 绘制菜单init
		/// </summary>
		/// <param name="LabN">总共有几个对象</param>
		/// <param name="LabHeight">表头高度</param>
		/// <param name="MenuHeight">菜单高度</param>
		/// <param name="MenuBodyHeight">菜单体高度</param>
		/// <param name="MoveSpeed">滑动速度</param>
		/// <param name="GenColor">图标6色</param>
		/// <param name="GenSunColor">图标亮0色</param>
		/// <param name="GenDarkColor">图标暗0色</param>
		/// <param name="NowColor">当前选择图标6色</param>
		/// <param name="NowSunColor">当前选择图标亮0色</param>
		/// <param name="NowDarkColor">当前选择图标暗0色</param>
		/// <param name="MenuColor">菜单背景色</param>
		/// <param name="MenuSunColor">菜单亮0色</param>
		/// <param name="MenuDarkColor">菜单暗0色</param>
		private string CreateFrist(
			string	LabN,
			string	LabHeight,
			string	MenuHeight,
			string	MenuBodyHeight,
			string	MoveSpeed,
			string	GenColor,
			string	GenSunColor,
			string	GenDarkColor,
			string	NowColor,
			string	NowSunColor,
			string	NowDarkColor,
			string	MenuColor,
			string	MenuSunColor,
			string	MenuDarkColor
			)
		{			
			#region javascript
			// init
			string strScript = " ";

			// The returned text starts in the middle of a script: Page_Load has already written
			// the opening script tag. The numeric arguments are pasted in unquoted, so they must
			// be numeric strings. For example, MenuHeight "514" becomes totalheight =
			// parseInt(514).
			strScript = strScript + " totalheight = parseInt(" + MenuHeight + ");";

			// moveme uses headHeight and bodyHeight to compute each panel's stacked-header top and
			// pushed-down bottom positions. objcount caps the downward branch, and step is the
			// number of pixels moved per timer tick.
			strScript = strScript + " var headHeight = " + LabHeight + ";";
			strScript = strScript + "var bodyHeight = " + MenuBodyHeight + ";";
			strScript = strScript + "var objcount = " + LabN + ";";
			strScript = strScript + "var step = " + MoveSpeed + ";";
			// moving blocks showme while panels animate. Each moveup/movedown call sets it to its
			// ismove argument when it reaches its target, and the clicked panel's own call is
			// passed false.
			strScript = strScript + "var moving = false;";

	
			// init arrow.js
			strScript = strScript + "var OB_Top=0;";
			strScript = strScript + "var OB_Left=0;";
			strScript = strScript + "var OB_Margin=10;";
			strScript = strScript + "var OB_Width=120;";
			strScript = strScript + "var OB_Height=400;";
			strScript = strScript + "var OB_SlideSpeed=1.5;  ";
			strScript = strScript + "var OB_BackgroundColor='BACKGROUND';";
			strScript = strScript + "var  OB_BorderWidth=3;  "   ;
			strScript = strScript + "var OB_BorderStyle=\"ridge\";\t ";
			strScript = strScript + "var OB_BorderColor=\"#00A6E7\"  ;";
			strScript = strScript + "var OB_ItemsSpacing=25;\t\t";
			strScript = strScript + "var OB_IconsWidth=32;\t";
			strScript = strScript + "var OB_IconsHeight=32;\t\t";
			strScript = strScript + "var OB_ButtonFontFamily='arial';";
			strScript = strScript + "var OB_ButtonFontSize=9;\t";
			strScript = strScript + "var OB_ButtonFontColor='black';\t";
			strScript = strScript + "var OB_ButtonHeight=25;\t\t";
			strScript = strScript + "var OB_LabelFontFamily='arial';\t";
			strScript = strScript + "var OB_LabelFontSize=9;\t\t";
			strScript = strScript + "var OB_LabelFontColor='white';";
			strScript = strScript + "var OB_LabelMargin=3;\t\t\t";
			strScript = strScript + "var OB_UpArrow='../../Images/QyAndRy/arrowup.gif';\t";
			strScript = strScript + "var OB_DownArrow='../../Images/QyAndRy/arrowdown.gif';";
			strScript = strScript + "var OB_ArrowWidth=15;\t\t";
			strScript = strScript + "var OB_ArrowHeight=15;\t\t\t";
			// currentFolder is the 1-based index of the open panel. It starts at 1 to match
			// Page_Load, which places panel 1 open at top 0 and gives its header class headtd2.
			strScript = strScript + "var currentFolder=1\t;\t\t";
			// These functions are called as plain globals, so this is the window object. That
			// makes started, sliding, currentFolder, slideCount and the other this.* values
			// window-level state shared by every handler below.
			strScript = strScript + "function Start() ";
			strScript = strScript + "{    ";
			strScript = strScript + "if(!this.started)";
			strScript = strScript + "\t{\t\t";
			strScript = strScript + "\t\tthis.SetArrows();";
			strScript = strScript + "\t}";
			strScript = strScript + "}  ";
			strScript = strScript + "function SetArrows()  ";
			strScript = strScript + "{  ";
			// The arrows are placed relative to the open panel. For folder 2 the up arrow's top is
			// 2*22+5 = 49px, and the down arrow's top is 2*22+470-15-30 = 469px with the 15px
			// image. Both arrows sit at left 120-15-10 = 95px.
			strScript = strScript + "\tdocument.all[\"OB_SlideUp\"].style.top=parseInt(this.currentFolder)*22+5+'px'; ";
			strScript = strScript + "\tdocument.all[\"OB_SlideUp\"].style.left=120-document.all[\"OB_SlideUp\"].width-10+'px';   ";
			strScript = strScript + "\tdocument.all[\"OB_SlideDown\"].style.top=parseInt(this.currentFolder)*22+" + MenuBodyHeight + "-document.all[\"OB_SlideDown\"].height-30+'px';  ";
			strScript = strScript + "\tdocument.all[\"OB_SlideDown\"].style.left=120-document.all[\"OB_SlideDown\"].width-10+'px';  ";
			strScript = strScript + "\tvar folder=document.all[\"menu\"+this.currentFolder+\"body\"].style;  ";
			strScript = strScript + "\tvar startTop=parseInt(this.currentFolder)*22;  ";
			// startTop equals 22*currentFolder, so this test reduces to folder.top < 0. The up
			// arrow shows only after the inner menu has scrolled up: its top starts at 22, and one
			// 45px step down makes it -23.
			strScript = strScript + "\tif(parseInt(folder.top)+22*parseInt(this.currentFolder)<parseInt(startTop))  ";
			strScript = strScript + "\t\tdocument.all[\"OB_SlideUp\"].style.visibility=\"visible\"; ";
			strScript = strScript + "\telse\t";
			strScript = strScript + "\t\tdocument.all[\"OB_SlideUp\"].style.visibility=\"hidden\";  ";
			// The down arrow shows while more than 150px of the inner menu lie below the panel's
			// start. For example, 10 children give height 440, and at top 22 of folder 1 that is
			// 440-(22-22) = 440, so the arrow is visible.
			strScript = strScript + "\tif(parseInt(folder.height)-(parseInt(startTop)-parseInt(folder.top))>150 ) ";
			strScript = strScript + "\t\tdocument.all[\"OB_SlideDown\"].style.visibility=\"visible\";  ";
			strScript = strScript + "\telse\t";
			strScript = strScript + "\t\tdocument.all[\"OB_SlideDown\"].style.visibility=\"hidden\";  ";
			strScript = strScript + " }";

			// Pressing and hovering an arrow only change its border, and every arrow handler does
			// nothing while sliding is set. The scroll itself happens on mouse-up in
			// ArrowSelected.
			strScript = strScript + "\tfunction ArrowClicked(arrow)\t";
			strScript = strScript + "{";

			strScript = strScript + "\tif(this.sliding)";
			strScript = strScript + "\t\treturn;\t\t";


			strScript = strScript + "\tarrow.style.border='1 inset #ffffff';  ";
			strScript = strScript + "}";
			strScript = strScript + " function ArrowSelected(arrow) ";
			strScript = strScript + " { ";
			strScript = strScript + " \tif(this.sliding) ";
			strScript = strScript + " \treturn;\t";
			strScript = strScript + " \tarrow.style.border='0 none black'; ";
			// The up arrow scrolls the items down by +45px and the down arrow scrolls them up by
			// -45px.
			strScript = strScript + " \tthis.SlideItems(arrow.id=='OB_SlideUp'); ";
			strScript = strScript + " }  ";
			strScript = strScript + " function OverArrow(arrow)  ";
			strScript = strScript + "{ ";

			strScript = strScript + "\tif(this.sliding)  ";
			strScript = strScript + "   return;\t\t ";

			strScript = strScript + " arrow.style.border='1 outset #ffffff';";
			strScript = strScript + "} ";
			strScript = strScript + " function OutArrow(arrow) ";
			strScript = strScript + " { ";
			strScript = strScript + " \tif(this.sliding) ";
			strScript = strScript + " \t\treturn;\t\t";
			strScript = strScript + " \tarrow.style.border='0 none black'; ";
			strScript = strScript + " }   ";
			strScript = strScript + " function HideArrows() ";
			strScript = strScript + " {  ";
			strScript = strScript + " \tdocument.all[\"OB_SlideUp\"].style.visibility=\"hidden\";  ";
			strScript = strScript + " \tdocument.all[\"OB_SlideDown\"].style.visibility=\"hidden\";  ";
			strScript = strScript + " }   ";
			strScript = strScript + " function SlideItems(up)  ";
			strScript = strScript + " {   ";
			// sliding is set before the single SlideItemsAction call and cleared at its end, so
			// item and arrow handlers are ignored in between.
			strScript = strScript + "  this.sliding=true;   ";
			strScript = strScript + "  this.slideCount=Math.floor(6.9);  ";
			strScript = strScript + " up ? this.SlideItemsAction(45) : this.SlideItemsAction(-45);  ";
			strScript = strScript + " }  ";
			strScript = strScript + " function SlideItemsAction(value)   ";
			strScript = strScript + " {   ";
			// The inner menu div moves by value, and the clip rectangle's top and bottom move by
			// -value, so the visible window stays fixed on screen. For example, top 22 with clip
			// rect(0 120px 344px 0) and value -45 gives top -23 and clip rect(45px 120px 389px
			// 0px).
			strScript = strScript + "  var folderStyle=document.all[\"menu\"+this.currentFolder+\"body\"].style; folderStyle.top=parseInt(folderStyle.top)+value+'px';  ";
			// The pattern captures the four pixel numbers of the current clip string, with or
			// without commas between them. clip[1] to clip[4] are top, right, bottom and left.
			strScript = strScript + "  filter = /rect\\((\\d*)px,? (\\d*)px,? (\\d*)px,? (\\d*)px\\)/;  ";
			strScript = strScript + " var clipString=document.all[\"menu\"+this.currentFolder+\"body\"].style.clip;  ";
			strScript = strScript + " var clip=clipString.match(filter);  ";
			strScript = strScript + " this.ClipFolder(this.currentFolder,(parseInt(clip[1])-value),parseInt(clip[2]),(parseInt(clip[3])-value),parseInt(clip[4]));  ";
			strScript = strScript + "  this.slideCount--;  ";

			strScript = strScript + " \tthis.sliding=false;   ";
			strScript = strScript + " \tthis.SetArrows();   ";

			strScript = strScript + " }    ";
			strScript = strScript + "  function ClipFolder(folder,top,right,bottom,left)  ";
			strScript = strScript + " {  ";
			// ClipFolder writes the four values back as a px rect on the menuNbody div of the
			// given folder.
			strScript = strScript + " document.all[\"menu\"+folder+\"body\"].style.clip=clip='rect('+top+'px '+right+'px '+bottom+'px '+left+'px)';";
			strScript = strScript + " }  ";
			strScript = strScript + " function Mousein(obj) ";
			// A hovered header gets headtd3. On mouse-out, the open panel's header returns to
			// headtd2 and every other header to headtd1.
			strScript = strScript + "  { obj.className='headtd3'; ";
			strScript = strScript + " } ";
			strScript = strScript + " function Mouseout(item,obj) ";
			strScript = strScript + "  {   ";
			strScript = strScript + "    if(item==this.currentFolder) ";
			strScript = strScript + " \t   obj.className='headtd2';";
			strScript = strScript + " \t else";
			strScript = strScript + " obj.className='headtd1';";
			strScript = strScript + "} ";
			strScript = strScript + " function OutItems(item) ";
			strScript = strScript + "  {   ";
			strScript = strScript + " if(this.sliding)  ";
			strScript = strScript + " return;\t";
			strScript = strScript + " \titem.style.border='0 none black'; ";
			strScript = strScript + " } ";
			strScript = strScript + " function OverItems(item) ";
			strScript = strScript + " \t{  ";
			strScript = strScript + " \tif(this.sliding)";
			strScript = strScript + " \t\treturn;\t\t";
			strScript = strScript + " \titem.style.border='1 outset #ffffff';";
			strScript = strScript + " }";
			// ItemSelected reads the link attribute, which getAttribute returns HTML-decoded. A
			// link containing "javascript" anywhere is evaluated as script. Any other link becomes
			// the statement targetFrame.location='link' and is evaluated, so targetFrame must be a
			// script expression such as parent.mainFrame.
			strScript = strScript + " function ItemSelected(item) ";
			strScript = strScript + "{ ";
			strScript = strScript + "if(this.sliding) ";
			strScript = strScript + "\treturn;\t\t";
			strScript = strScript + "item.style.border='1 outset #ffffff';";
			strScript = strScript + " if(item.getAttribute('link').indexOf('javascript')!=-1)";
			strScript = strScript + "\t\teval(item.getAttribute('link'));  ";
			strScript = strScript + "else ";
			strScript = strScript + "\t\teval(item.getAttribute('targetFrame')+\".location='\"+item.getAttribute('link')+\"'\"); ";
			strScript = strScript + " }  ";
			strScript = strScript + "\tfunction ItemClicked(item)";
			strScript = strScript + "\t{\t\t\t";
			strScript = strScript + "\t\tif(this.sliding)";
			strScript = strScript + "\t\t\treturn;\t\t";
			strScript = strScript + "\t\titem.style.border='2 inset #ffffff';";
			strScript = strScript + "\t}   ";
			strScript = strScript + "  function showme(obj1, obj2,k)";
			strScript = strScript + " { ";
			// A click is ignored while panels are moving or when it targets the panel already
			// open. currentFolder is updated before SetArrows and moveme run, so they work on the
			// new panel.
			strScript = strScript + "  if (moving)";
			strScript = strScript + "  return;";
			strScript = strScript + "if(k==this.currentFolder)   ";
			strScript = strScript + " return;  ";
			strScript = strScript + "this.currentFolder=k;\t";
			strScript = strScript + "\tmoving = true;";
			// Every td whose class begins with "headtd", including a hovered headtd3, is reset to
			// headtd1 before the clicked header obj2 is marked headtd2.
			strScript = strScript + "  for(i=0;i<document.getElementsByTagName('td').length;i++)";
			strScript = strScript + "  if (document.getElementsByTagName('td')[i].className.indexOf('headtd') == 0)";
			strScript = strScript + "  document.getElementsByTagName('td')[i].className = 'headtd1';";
			strScript = strScript + "  obj2.className = 'headtd2';";
			strScript = strScript + " this.slideCount=" + MenuBodyHeight + ";";
			strScript = strScript + " this.slideStep=1;  ";
			strScript = strScript + " this.countStep=0;  ";
			strScript = strScript + "  this.HideArrows();  ";
			strScript = strScript + " \t\tthis.SetArrows();   ";
			strScript = strScript + "  moveme(obj1);";
			strScript = strScript + "  this.SlideFolders(k,document.all[\"item\"+k+\"head\"].position==\"DOWN\"); ";
			strScript = strScript + "  } ";
			// SlideFolders records the open folder, repositions the arrows for it and clears
			// sliding.
			strScript = strScript + " function SlideFolders(folder,down)  ";
			strScript = strScript + " {  ";
			strScript = strScript + " \t\tthis.currentFolder=folder;\t ";
			strScript = strScript + " \t\tthis.SetArrows();   ";
			strScript = strScript + " \t\tthis.sliding=false;\t\t ";
			strScript = strScript + " } ";
			strScript = strScript + "  function moveme(obj)";
			strScript = strScript + "  {";
			// The number is read from the id: "item3body".substr(4) is "3body", and parseInt gives
			// 3. With headHeight 22 and bodyHeight 470, panel 3 has objtop 44 and objbuttom
			// 470+22*1 = 492.
			strScript = strScript + " \tidnumber = parseInt(obj.id.substr(4));";
			strScript = strScript + " \tobjtop = headHeight * (idnumber - 1);";
			strScript = strScript + " \tobjbuttom = bodyHeight + headHeight * (idnumber - 2);";
			strScript = strScript + " \tcurrenttop = parseInt(obj.style.top);";
			// A clicked panel at or below its bottom position is opened by moving panels 1 to
			// idnumber up to their stacked tops 22*(n-1). The scan walks the divs in document
			// order, which matches the item1 to itemN order Page_Load renders. It stops at the
			// clicked panel, which is passed ismove false.
			strScript = strScript + " \tif (currenttop >= objbuttom)";
			strScript = strScript + " \t{ ";
			strScript = strScript + " \t\tcountid = 1;";
			strScript = strScript + " \t\tfor(i=0;i<document.getElementsByTagName('div').length;i++)";
			strScript = strScript + " \t\tif (document.getElementsByTagName('div')[i].id == 'item'+countid+'body')";
			strScript = strScript + " \t\t{";
			strScript = strScript + " \t\t\tobj = document.getElementsByTagName('div')[i];";
			strScript = strScript + " \t\t\tobjtop = headHeight * (countid - 1); ";
			strScript = strScript + " \t\t\t\tif (countid == idnumber)\t";
			strScript = strScript + " \t\t\t\t{\t\t";
			strScript = strScript + " \t\t\t\tmoveup(obj,objtop,false);";
			strScript = strScript + " \t\t\t\t\tbreak;\t";
			strScript = strScript + " \t\t\t\t}\t";
			strScript = strScript + " \t\t\telse\t";
			strScript = strScript + " {  ";
			strScript = strScript + " \t\t\t\t\tmoveup(obj,objtop,true);  ";
			strScript = strScript + " } ";
			strScript = strScript + " \t\t\t\tcountid++;\t\t";
			strScript = strScript + " \t\t\t}\t\t";
			strScript = strScript + " \t}\t\t";
			// A clicked panel already at its top, with panels after it, is opened by pushing
			// panels objcount down to idnumber+1 to their bottoms. For example, with 3 panels and
			// a click on panel 1 at top 0, panel 3 goes to 470+22 = 492 and panel 2 to 470. The
			// scan runs backwards through the divs.
			strScript = strScript + " \telse if ((currenttop <= objtop) && (idnumber < objcount))  ";
			strScript = strScript + " \t{\t\t\t\t";
			strScript = strScript + " \t\tidnumber++;\t\t\t\t\t";
			strScript = strScript + " \t\tcountid = objcount;\t\t\t";
			strScript = strScript + " \t\tfor(i=document.getElementsByTagName('div').length-1;i>=0;i--)\t\t";
			strScript = strScript + " \t\t\tif (document.getElementsByTagName('div')[i].id == 'item'+countid+'body')\t\t";
			strScript = strScript + " \t\t{\t\t\t";
			strScript = strScript + " \t\t\t\tobj = document.getElementsByTagName('div')[i];\t\t";
			strScript = strScript + " \t\t\t\tobjbuttom = bodyHeight + headHeight * (countid - 2);\t\t";
			strScript = strScript + " \t\t\t\tif (countid == idnumber)\t\t\t";
			strScript = strScript + "\t\t\t{\t\t";
			strScript = strScript + " \t\t\t\t\tmovedown(obj,objbuttom,false);\t\t\t";
			strScript = strScript + " \t\t\t\t\tbreak;\t\t\t\t\t\t\t\t";
			strScript = strScript + " \t\t\t\t}\t\t\t\t";
			strScript = strScript + " \t\t\t\telse\t\t\t\t";
			strScript = strScript + " \t\t\t\t\tmovedown(obj,objbuttom,true);\t\t";
			strScript = strScript + " \t\t\t\tcountid--;\t\t";
			strScript = strScript + " \t\t\t}\t\t\t\t\t";
			strScript = strScript + " \t}\t\t\t\t";
			strScript = strScript + " }\t\t\t\t\t";
			strScript = strScript + "  function moveup(obj,objtop,ismove)\t";
			strScript = strScript + " {\t";
			strScript = strScript + " \tcurrenttop = parseInt(obj.style.top);\t\t";
			strScript = strScript + "\tcurrentpixelTop=parseInt(obj.style.pixelTop) ;";
			// The panel moves up by step pixels every 1ms timer until its top is at or above
			// objtop, without clamping. From 470 toward 22 in 15px steps it stops at 20.
			strScript = strScript + " \tif (currenttop > objtop)\t\t";
			strScript = strScript + " \t{\t\t\t\t";
			strScript = strScript + "\tobj.style.top = currenttop - step + 'px';\t\t";
			strScript = strScript + "\tobj.style.pixelTop=currentpixelTop -step ;";
			// The timer string names the element by its id, such as item2body, so the id must also
			// resolve as a global name when the string is evaluated.
			strScript = strScript + " \t\tsetTimeout('moveup('+obj.id+','+objtop+','+ismove+')',1);";
			strScript = strScript + " \t\treturn;\t\t\t";
			strScript = strScript + " \t}\t\t";
			strScript = strScript + " \tmoving = ismove;  ";
			strScript = strScript + " }\t\t\t";
			strScript = strScript + " function movedown(obj,objbuttom,ismove)";
			strScript = strScript + " {\t\t\t";
			strScript = strScript + " \tcurrenttop = parseInt(obj.style.top);";
			strScript = strScript + "\tcurrentpixelTop=parseInt(obj.style.pixelTop) ;";
			// movedown mirrors moveup: it adds step until the top reaches objbuttom, then sets
			// moving to ismove.
			strScript = strScript + " if (currenttop < objbuttom)";
			strScript = strScript + " \t{\t\t\t\t\t\t\t\t\t\t\t\t";
			strScript = strScript + " \t\tobj.style.top = currenttop + step + 'px';\t\t\t";
			strScript = strScript + "\t  obj.style.pixelTop=currentpixelTop +step ;";
			strScript = strScript + " \t\tsetTimeout('movedown('+obj.id+','+objbuttom+','+ismove+')',1)\t;\t";
			strScript = strScript + " \t\treturn;\t\t\t";
			strScript = strScript + " \t}\t\t\t\t\t";
			strScript = strScript + " \tmoving = ismove;   ";
			strScript = strScript + " }\t\t\t";
			// This closes the script tag that Page_Load opened. The style and markup that follow
			// are plain HTML in the same registered block.
			strScript = strScript + "   \t</script>";
			// 菜单栏的样式
			strScript = strScript + "<style type='text/css'>";
			// headtd1 marks a closed header, headtd2 the open one and headtd3 a hovered one.
			// bodytd takes the menu colours, which Page_Load supplies as hex digits without the
			// leading '#'.
			strScript = strScript + ".headtd3 {   background-image: url(../../Images/QyAndRy/head3.gif); cursor: hand;   font-size: 9pt }";
			strScript = strScript + ".headtd2 {   background-image: url(../../Images/QyAndRy/head2.gif); cursor: hand;   font-size: 9pt }";
			strScript = strScript + ".headtd1 {    background-image: url(../../Images/QyAndRy/head1.gif);cursor: hand;  font-size: 9pt }";
			strScript = strScript + ".bodytd  {  background: #" + MenuColor + "; border: 0px outset; border-color: #" + MenuSunColor + " #" + MenuDarkColor + " #" + MenuDarkColor + " #" + MenuSunColor + "; font-size: 9pt}</style>";

			// The mainboard div is left open here and is closed by the final "</div>" that
			// Page_Load appends after all panels. The arrows have z-index 500, so they sit above
			// every panel, whose z-index is i+1.
			strScript = strScript + "<div id='mainboard' style='position:absolute; left:2px; top:2px; width:120px; height:" + MenuHeight + "px; z-index:1; overflow: hidden;clip:rect(0,120,1800,0); background: #" + MenuColor + ";'> ";
			strScript = strScript + " <img  id='OB_SlideUp' alt='上' height='15' width='15' src='../../Images/QyAndRy/arrowup.gif' style='position:absolute;top:0;left:0;cursor:hand;visibility:hidden;z-index:500' onMouseUp='ArrowSelected(this)' onMouseDown='ArrowClicked(this)' onMouseOver='OverArrow(this)' onMouseOut='OutArrow(this)'>";
			strScript = strScript + " <img   id='OB_SlideDown' alt='下' height='15' width='15' src='../../Images/QyAndRy/arrowdown.gif' style='position:absolute;top:0;left:0;cursor:hand;visibility:hidden;z-index:500' onMouseUp='ArrowSelected(this)' onMouseDown='ArrowClicked(this)' onMouseOver='OverArrow(this)' onMouseOut='OutArrow(this)'>";
			#endregion

			return strScript ;
		}
		
		/// <summary>
		/// 绘制菜单体
		/// </summary>
		/// <param name="dvView">菜单项的DataView</param>
		private void CreateMenu(DataView dvView)
		{

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string	LabN		= "" ;						// 菜单栏数目
			// These sizes are later parsed with short.Parse or pasted into script as numbers, so
			// they must stay numeric strings. The colour values are hex digits without '#'.
			string	LabHeight	= "22";					// 标题高度
			// LabN and MenuHeight stay empty until the count query fills them.
			string	MenuHeight	= "";						// 菜单栏总高度
			string	MenuBodyHeight= "470";					// 菜单栏折叠部分的高度
			string	MoveSpeed	= "15";					// 菜单栏折叠速度
			string	GenColor	= "B5D7E7";				// 未点击的标题节点背景色
			string	GenSunColor	= "B5D7E7";				// 未点击的标题节点上3d线色
			string	GenDarkColor= "B5D7E7";				// 未点击的标题节点下3d线色
			string	NowColor	= "20C1FF";				// 当前标题节点背景色	
			string	NowSunColor	= "B5D7E7";				// 当前标题节点上3d线色
			string	NowDarkColor= "B5D7E7";				// 当前标题节点下3d线色
			string	MenuColor	= "eff7fe";				// 菜单层的背景色
			string	MenuSunColor= "B5D7E7";				// 菜单层上3d线色
			string	MenuDarkColor="B5D7E7";				// 菜单层的下3d线色

			//根节点菜单
			if (!IsPostBack)
			{
				
				string	strnextsql ; 
				string	strjs1;

				// Top-level menu entries are the rows whose FuncParent is "00".
				string strOrgID = "00" ;
				strjs1=" <script language='JavaScript'>";

				int 	MenuNowHeight = 0; 
				
                strnextsql = "select count(FuncCode) cou from  xpGrid_Functions where FuncParent='" + strOrgID + "'" ;
 
				// Two handlers are used so the child queries on dhNext1 can run while the
				// top-level reader on dhNext is still open.
				DBHandler.OleDBHandler dhNext = new DBHandler.OleDBHandler();
				DBHandler.OleDBHandler dhNext1 = new DBHandler.OleDBHandler();
		        //执行查询下一层节点
				reader = dhNext.ExecuteReader (strnextsql);	 

				try
				{
					// If the count query returns no row, nothing is registered and the menu is not
					// rendered.
					if (reader!=null 
						&& !reader.IsClosed 
						&& reader.Read () )
					{
						// 菜单数目＝menucount
						int menucount = short.Parse(reader["cou"].ToString() );
						LabN = reader["cou"].ToString() ;

						// 计算菜单总高 ＝totalheight
						MenuNowHeight=short.Parse(MenuBodyHeight) + short.Parse(LabHeight)*(menucount-1);
						MenuHeight = MenuNowHeight.ToString() ;
			
						// 绘制菜单根节点  返回带有javascript的String
						strjs1 = strjs1 + CreateFrist (
							LabN , 	
							LabHeight	, 	
							MenuHeight 	,
							MenuBodyHeight	,
							MoveSpeed	,
							GenColor	,
							GenSunColor	,
							GenDarkColor,
							NowColor	,
							NowSunColor	,
							NowDarkColor,
							MenuColor	,
							MenuSunColor,
							MenuDarkColor);

						// The count reader is closed before reader is reused for the entry query
						// on the same handler.
						reader.Close () ;

						// 获取和建立菜单各节点
						int				i = 0;
						int				j =0 ;
						string			menuname = "";
						string			menucaption = "";

						//初始化body[1]  的top值
						int				itop=0;

						// 第二层节点 无下级节点
						string	two_name,two_title,two_url;
						
						// Ordering by FuncCode fixes the panel numbering i, which the client
						// script relies on through ids such as item1body and menu1body.
						strnextsql = "select FuncCode,FuncName from  xpGrid_Functions where FuncParent='" + strOrgID + "' order by FuncCode" ;

						// 执行查询下一层节点
						reader = dhNext.ExecuteReader(strnextsql);		
						i = 1;
						// i is 1-based to match the client-side ids and currentFolder's starting
						// value of 1.
						for (;i<=menucount;i++)
						{
							if (reader!=null 
								&& !reader.IsClosed 
								&& reader.Read () )
							{
								// 第一层节点代码
								menuname = reader["FuncCode"].ToString() ;
								// 第一层节点名称
								menucaption = reader["FuncName"].ToString() ;
			
								// 绘制第一层节点对象 string head
								strjs1 = strjs1 + "<div id='item" + i + "body' style='position:absolute; left:0; top:" + itop + "px; width:120px; height:" + MenuBodyHeight + "px; z-index:" + (i+1) + "; overflow: hidden;'>";
								strjs1 = strjs1 + "<table width='100%' border='0' height='100%' cellpadding='2' cellspacing='0'>";
								strjs1 = strjs1 + "<tr>";
								// The header cell is LabHeight-2 = 20px tall. Only the first
								// header starts as headtd2, matching currentFolder = 1.
								strjs1 = strjs1 + "<td id='item" + i + "head' position='UP' height='" + ( short.Parse (LabHeight) - 2 )+"' class=";
							
								if (i==1)strjs1=strjs1 + " 'headtd2'";
								else strjs1= strjs1 + "'headtd1'";

								// item{i}body is passed as a bare name, which the browser resolves
								// to the panel element with that id when the click runs.
								strjs1 = strjs1 + " onclick='showme(item" + i + "body,this," + i + ")'  onMouseOut='Mouseout(" + i + ",this)' onMouseOver='Mousein(this)'align='center'>";
								strjs1 = strjs1 + HttpUtility.HtmlEncode(menucaption);
								strjs1 = strjs1 + "</td>";
								strjs1 = strjs1 + "</tr>";
									// 绘制第一层节点内包含的节点 string item
								strjs1 = strjs1 + "<tr>";
								strjs1 = strjs1 + "<td  class='bodytd' align='center' valign='top'   >";
							
								// 菜单item内容真正top值
								int ihtop=0;
								// The inner menu starts 22px down, below the header strip.
								if (i==1)ihtop=22;
								else ihtop=22;

								// 计算第一层item菜单下包含的二层框架对象
								strnextsql = "select count(FuncCode) cou from xpGrid_Functions where FuncParent='" + menuname.Replace("'", "''") + "'";
								reader1 = dhNext1.ExecuteReader(strnextsql);		
								if (reader1!=null 
									&& !reader1.IsClosed 
									&& reader1.Read () )
									j=short.Parse(reader1["cou"].ToString() );

								reader1.Close () ;
								int item_height=0;
								// Each child takes 44px of inner-menu height, so 8 children give
								// 352px. The fixed clip rect(0 120px 344px 0) shows at most 344px,
								// and the arrows scroll the rest.
								item_height = j* 44 ;
								
								// The menu{i}body id is the one that SetArrows, SlideItemsAction
								// and ClipFolder look up through currentFolder.
								strjs1 = strjs1 + "<DIV id='menu" + i + "body' style='position:absolute;left:0;top:" + ihtop.ToString()
									+ "px;width:120;height:" + item_height.ToString() + "px;z-index:" + i.ToString() + ";clip:rect(0 120px 344px 0);'>";
						
								// 获取二层框架对象数据
								strnextsql = "select FuncCode,FuncName,FuncUrl  from xpGrid_Functions where FuncParent='" + menuname.Replace("'", "''") + "' order by FuncCode";
								reader1 = dhNext1.ExecuteReader(strnextsql);		
								for (int k=0;k<j;k++)
								{
									if (reader1!=null 
										&& !reader1.IsClosed 
										&& reader1.Read () )
									{
										// 第二层节点代码
										two_name	= reader1["FuncCode"].ToString() ;
										// 第二层节点名称
										two_title = reader1["FuncName"].ToString() ;
										// 第二层节点url
										two_url	= reader1["FuncUrl"].ToString() ;
										// 绘制二层节点对象
										strjs1 = strjs1 + " <div id='fun"+k+" '  targetFrame='parent.mainFrame' link='"+HttpUtility.HtmlEncode(two_url).Replace("'", "&#39;")+"' onMouseDown='ItemClicked(this)' onMouseUp='ItemSelected(this)'  onMouseOver='OverItems(this)' onMouseOut='OutItems(this)' style='cursor:hand; height:32;width=32;clip:rect(0,32,32,0)'>";
										strjs1 = strjs1 + "\t<img src='../../Images/QyAndRy/ip.gif'> ";
										strjs1 = strjs1 + "\t</div> ";
										strjs1 = strjs1 + "\t<div align='center' >" ;
										strjs1 = strjs1 + " " + HttpUtility.HtmlEncode(two_title) + " ";
										strjs1 = strjs1 + "\t</div>" ;

									}
								}
								// reader1 is closed before the next panel reuses it for its own
								// count query.
								reader1.Close () ;
							}
							// These lines close the menu div, the cell, row and table, and the
							// panel div, in that order.
							strjs1 = strjs1 + "</div>";
							strjs1 = strjs1 +"</td></tr></table>";
							strjs1 = strjs1 + "</div>";

							// 第一层item菜单的totalTop
							if (i==1) itop = itop + short.Parse (MenuBodyHeight);
							else itop =itop + short.Parse(LabHeight);

						}
						// This closes the mainboard div that CreateFrist opened.
						strjs1 = strjs1 + "</div>";
						// 输出菜单脚本
						this.Page.RegisterClientScriptBlock("clientScript" , strjs1);
					}
				}
				finally
				{
					// Both readers and both handlers are closed even when a query or parse throws.
					// reader1 is checked for null because it stays null when no entry row was
					// read.
					if (reader != null) reader.Close();
					if (reader1 != null) reader1.Close () ;
					dhNext.Close();
					dhNext1.Close () ;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that the Load handler is attached before the base
			// class raises its events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
