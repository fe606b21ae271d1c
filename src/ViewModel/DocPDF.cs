/*
 * Turns a Diplom into PDF files built from templates in the Templates folder under the current
 * directory. Check and Print fill a template's form fields through FillFields. FillFields picks
 * fonts and shifts field rectangles from the settings, flattens the form and closes the stamper,
 * and the caller then closes the stream and the reader. For any tab other than 0, InsertTextToPdf
 * then writes the grade table onto page 2 as positioned text, using CalcMaxWidth, MakeTxtLines and
 * AlignText to lay out each line and the B0 field rectangle as the anchor. Check also lays the
 * filled pages over blank pages with MergeTwoPdfsToSingle, and both Check and Print overwrite
 * fixed $-named files before starting a process on the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using Diploma.Model;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Paragraph = iTextSharp.text.Paragraph;
using Point = System.Drawing.Point;
using Rectangle = iTextSharp.text.Rectangle;

namespace Diploma.ViewModel
{
    public class DocPDF
    {
        /// <summary>
        /// Settings are fetched once per DocPDF and supply every font, size, offset and column
        /// width used below.
        /// </summary>
        private readonly Model.ISettingsModel _settings = Model.SettingsModelBuilder.GetNewSettings();

        Model.Diplom _dip = new Diploma.Model.Diplom();

        public DocPDF(Model.Diplom dip)
        {
            _dip = dip;
        }

        /// <summary>
        /// Matches only single flags; a combined style such as Bold | Italic hits no case and gives
        /// -1.
        /// </summary>
        private static int ConvertFontStyle(System.Drawing.FontStyle fontStyle)
        {
            int fs;
            switch (fontStyle)
            {
                case System.Drawing.FontStyle.Regular:
                    fs = iTextSharp.text.Font.NORMAL;
                    break;
                case System.Drawing.FontStyle.Bold:
                    fs = iTextSharp.text.Font.BOLD;
                    break;
                case System.Drawing.FontStyle.Italic:
                    fs = iTextSharp.text.Font.ITALIC;
                    break;
                case System.Drawing.FontStyle.Underline:
                    fs = iTextSharp.text.Font.UNDERLINE;
                    break;
                case System.Drawing.FontStyle.Strikeout:
                    fs = iTextSharp.text.Font.STRIKETHRU;
                    break;
                default:
                    fs = -1;
                    break;

            }
            return fs;
        }

        /// <summary>
        /// Zero becomes an empty string so an unset count prints blank; any other value, negatives
        /// included, goes through ToString.
        /// </summary>
        private String IntString(int value)
        {

            switch (value)
            {
                case 0:
                    return String.Empty;
                default:
                    return value.ToString();
            }

        }

        /// <summary>
        /// Font group for a form field: 0 (title settings) for D0, 1 (data settings) for B0, 2
        /// (text settings) for any other name. FillFields switches on exactly these three values,
        /// so bf there is never left null.
        /// </summary>
        public int DefineFontField(string fld)
        {
            int ind = 2;
            if (fld == "B0")
                ind = 1;
            if (fld == "D0")
                ind = 0;
            return ind;
        }

        /// <summary>
        /// Only IOException counts as locked; other exception types, such as
        /// UnauthorizedAccessException, are not caught here and reach the caller.
        /// </summary>
        bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Reads the first widget rectangle of field fld from the untouched TemplateFB.pdf, so
        /// FillFields' offsets never affect it. The PDF Rect array is lower-left x, lower-left y,
        /// upper-right x, upper-right y, passed in that order to Rectangle. The stamper is only a
        /// way to reach AcroFields; it writes a throwaway copy to ImageFB$.pdf on every call.
        /// </summary>
        public static Rectangle GetRectangleInsert(string fld)
        {

            string ct = Directory.GetCurrentDirectory();
            string InpFileName = ct + "\\Templates\\TemplateFB.pdf";
            string OutFileName = ct + "\\Templates\\ImageFB$.pdf";


            PdfReader pr = new PdfReader(InpFileName);
            FileStream output = new FileStream(OutFileName,FileMode.Create);
            PdfStamper stamper = new PdfStamper(pr, output);
            PdfArray arr= stamper.AcroFields.GetFieldItem(fld).GetWidget(0).GetAsArray(PdfName.Rect);

            Rectangle r = new Rectangle(arr.GetAsNumber(0).FloatValue, arr.GetAsNumber(1).FloatValue, arr.GetAsNumber(2).FloatValue, arr.GetAsNumber(3).FloatValue);

            stamper.Close();
            output.Close();
            pr.Close();

            return r;

        }


        /// <summary>
        /// Draws the named grades of _dip as text on page 2 of sourceFileName and writes the result
        /// to newFileName, so the source needs at least two pages. Each column's x is rBack.Left
        /// plus that column's width setting minus BLeft, the same BLeft that FillFields subtracts
        /// from B-prefixed field rectangles.
        /// </summary>
        private void InsertTextToPdf(string sourceFileName, string newFileName)
        {
            Rectangle rBack = GetRectangleInsert("B0");
        
            

            using (Stream input = new FileStream(sourceFileName, FileMode.Open))
            {
                using (Stream output = new FileStream(newFileName, FileMode.Create,FileAccess.ReadWrite))
                {
                    PdfReader reader = new PdfReader(input);
                    PdfStamper stamper = new PdfStamper(reader, output);
                   
                    PdfContentByte cb = stamper.GetOverContent(2);
                    float szn = (float)_settings.FntDataSize;
                    iTextSharp.text.Font bfn = CreateFontFromTTF(_settings.FntData.ToString());

                    // Every name is wrapped and justified to this one width, the widest wrapped
                    // line over all grades, so all name blocks share a right edge.
                    float lenpt = CalcMaxWidth(bfn, szn);

                    cb.SetFontAndSize(bfn.BaseFont, szn);

                    cb.BeginText();
                    int ngrade = 1;
                    // The first baseline sits szn + BTop points below rBack.Top, and each name
                    // line moves down by 1.5 × szn. With size 10 and BTop 5 the lines land 15, 30,
                    // 45… points down. Both values are truncated to int, so size 11 gives a step
                    // of 16 rather than 16.5.
                    int ln1=(int)szn;
                    int ln =(int)(1.5* szn);
                    int ntop1 = ln1 + _settings.BTop;
                    int wth = 0;
                    // Grades with a null Name are skipped and take no row number, so ngrade counts
                    // printed rows only.
                    foreach (var grd in _dip.Grades)
                    {
                        
                        if (grd.Name != null)
                        {
                            wth = _settings.NbWd - _settings.BLeft;
                            // Number, hours and mark share the baseline of the name's first line;
                            // only the name lines move ntop1.
                            cb.SetTextMatrix(rBack.Left + wth, rBack.Top - ntop1);
                            cb.ShowText(ngrade.ToString());
                            wth = _settings.HoursWd - _settings.BLeft;
                            cb.SetTextMatrix(rBack.Left + wth, rBack.Top - ntop1);
                            cb.ShowText(grd.NbHours.ToString());
                            wth = _settings.MarkWd - _settings.BLeft;
                            cb.SetTextMatrix(rBack.Left + wth, rBack.Top - ntop1);
                            if (grd.Mark == null)
                            {
                                cb.ShowText("");
                            }
                                else 
                                    { cb.ShowText(grd.Mark); };

                            wth = _settings.NameWd - _settings.BLeft;
                            List <string> lst = MakeTxtLines(grd.Name, lenpt);
                          
                            List <string> lstAl = AlignText(lst, lenpt);
                            
                            // Each wrapped line advances ntop1, so the next grade starts below the
                            // last line of this name.
                            foreach (string txt in lstAl)
                            {
                                cb.SetTextMatrix(rBack.Left + wth, rBack.Top - ntop1);
                                cb.ShowText(txt);
                                ntop1+=ln;
                            }
                            
                            ngrade++;
                        }
                       
                    }
         
                        // The stamper is closed while both using streams are still open, since
                        // closing it writes the output.
                        cb.EndText();
                        stamper.Close();

                 
                }
            }
        }

        private float CalcMaxWidth(iTextSharp.text.Font bf, float szFnt)
        {

            List<string> lst = new List<string>();
            string s = "";
            char delims = ' ';
            char[] splt = { ' ' };

            int lenFixed = _settings.LengthName;
                        
            float width = 0;    



            foreach (var st in _dip.Grades)
            {
                float ln = 0;
                if (st.Name != null)
                {
                    string[] words = st.Name.Split(splt);
                    s = "";
                    // loop on the arry
                    foreach (string word in words)
                    {
                        // Consecutive spaces make Split return empty entries, which are skipped
                        // here.
                        if (word == " " || word == "")
                        {
                            continue;
                        }
                        if (s == "")
                            ln = bf.BaseFont.GetWidthPoint(word, (float)_settings.FntDataSize);
                        else
                            ln = bf.BaseFont.GetWidthPoint(s + " " + word, (float)_settings.FntDataSize);

                        // When adding this word would pass the limit, the line built so far is
                        // closed and the word starts a new one. If s is still empty at that point,
                        // an empty line is added.
                        if (ln > lenFixed)
                        {
                            lst.Add(s);
                            s = "";
                        }
                        if (s != "")
                            s += delims.ToString() + word;
                        else
                            s += word;
                    }
                    lst.Add(s);
                }
            }

            foreach (var st in lst)
            {
                float len = bf.BaseFont.GetWidthPoint(st, (float)_settings.FntDataSize);
                if (len > width)
                    width = len;
            }


            return width;
        }

        /// <summary>
        /// Greedy word wrap of intext at lenpt points, measured at the data font size. Null input
        /// returns null; any other input yields at least one line. Example: words 40, 50 and 30
        /// points wide with a 4-point space and lenpt 100 give "w1 w2" (94) and "w3" (30).
        /// </summary>
        private List<string> MakeTxtLines(string intext,float lenpt)
        {
            char delims = ' ';
            float ln = 0;

            iTextSharp.text.Font bf = CreateFontFromTTF(_settings.FntData.ToString());

            List<string> lst = new List<string>();
            string s = "";
            char[] splt = { ' ' };

            if (intext == null )
                return null;

            string[] words = intext.Split(splt);
                // loop on the arry
                foreach (string word in words)
                {
                if (word == " " || word == "")
                {
                    continue;
                }
                if (s == "")
                        ln = bf.BaseFont.GetWidthPoint(word, (float)_settings.FntDataSize);
                    else
                        ln = bf.BaseFont.GetWidthPoint(s + " " + word,(float)_settings.FntDataSize);

                    if (ln > lenpt)
                    {
                        lst.Add(s);
                        s = "";
                    }
                    if (s != "")
                        s += delims.ToString() + word;
                    else
                        s += word;
                }
                lst.Add(s);
            
            
            return lst;
        }

        /// <summary>
        /// Justifies every line except the last by widening the gaps between words until its width
        /// reaches max. Lines are measured at the data font size, as in MakeTxtLines.
        /// </summary>
        private List<string> AlignText(List<string> intext,float max)
        {
            iTextSharp.text.Font bf = CreateFontFromTTF(_settings.FntData.ToString());

            List<string> lst = new List<string>();
            int ind = 0;

            foreach (string st in intext)
            {
                string iSt = st;

                // The last line keeps its natural spacing.
                if (ind == intext.Count-1)
                {
                    lst.Add(iSt);
                    break;
                }

                float len = bf.BaseFont.GetWidthPoint(iSt, (float)_settings.FntDataSize);

                string s = iSt;

                while (len < max)
                {
                    for (int i = 0; i < iSt.Length; i++)
                    {
                        // Insert places an extra space in front of this one, and i++ plus the loop
                        // increment step past both. Each pass therefore adds one space per
                        // existing gap, left to right, and stops as soon as the width reaches max.
                        if (iSt[i] == ' ')
                              iSt = iSt.Insert(i++, " ");
                        len = bf.BaseFont.GetWidthPoint(iSt, (float)_settings.FntDataSize);
                        if (len >= max)
                            break;
                    }
                    // A line with no spaces is unchanged after a pass and ends the loop here; a
                    // line that grew repeats passes until it is wide enough.
                    if (s.Length == iSt.Length)
                        break;
                }
                lst.Add(iSt);
                ind++;
            }

            return lst;
        }
    
        /// <summary>
        /// Maps a face name to its TTF file in the Windows Fonts folder, using times.ttf for
        /// unknown names. The font uses IDENTITY_H encoding and is not embedded. The 12-point size
        /// is not used for drawing, because callers pass their own size to BaseFont. If loading
        /// fails for any reason, the font falls back to 8-point Helvetica.
        /// </summary>
        private iTextSharp.text.Font CreateFontFromTTF(string fndttf)
        {
           iTextSharp.text.Font bf = null;
           string fttf = null;
           switch (fndttf)
           {
               case "Arial": fttf = "arial.ttf";
                   break;
               case "Times New Roman": fttf = "times.ttf";
                   break;
               case "Courier New": fttf = "cour.ttf";
                   break;
               default: fttf = "times.ttf";
                   break;
           }


            try
            {
                bf = new iTextSharp.text.Font(BaseFont.CreateFont(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), fttf), BaseFont.IDENTITY_H, false), 12, iTextSharp.text.Font.NORMAL);
            }
            catch
            {
                    bf = FontFactory.GetFont(FontFactory.HELVETICA, 8, iTextSharp.text.Font.NORMAL);
            }

            return bf;
        }

        /// <summary>
        /// Sets font and size on every field and shifts its rectangle, then fills values for tab
        /// indtab. It flattens the form and closes the stamper, but not its stream or reader.
        /// </summary>
        public void FillFields(PdfStamper stamper,int indtab)
        {
            //Fill the form fields, accessing them by their name

            var pdfFormFields = stamper.AcroFields;
            float szf = 0;
            iTextSharp.text.Font bfTitle = CreateFontFromTTF(_settings.FntTitle.ToString());
            iTextSharp.text.Font bfData = CreateFontFromTTF(_settings.FntData.ToString());
            iTextSharp.text.Font bfText = CreateFontFromTTF(_settings.FntText.ToString());
            iTextSharp.text.Font bf = null;

            if (pdfFormFields != null && pdfFormFields.Fields != null &&  pdfFormFields.Fields.Count>0 )
            {
                foreach (string fld in pdfFormFields.Fields.Keys)
                {
                    int n = DefineFontField(fld);
                    if (n==0){
                         bf = bfTitle;
                         szf = (float)_settings.FntTitleSize;
                    }
                    if (n==1){
                         bf = bfData;
                         szf =(float)_settings.FntDataSize;
                        }
                    
                    if (n==2){
                         bf = bfText;
                         szf = (float)_settings.FntTextSize;
                    }

                    // Set before the SetField calls below so the generated appearances use this
                    // font and size.
                    pdfFormFields.SetFieldProperty(fld, "textfont", bf.BaseFont, null);
                    pdfFormFields.SetFieldProperty(fld, "textsize", szf, null);

                    PdfArray arr = pdfFormFields.GetFieldItem(fld).GetWidget(0).GetAsArray(PdfName.Rect);
                    // D- and F-prefixed fields are shifted by FLeft/FTop, all others by
                    // BLeft/BTop. Subtracting moves a field left and down: with FLeft 5 and FTop
                    // 3, a Rect of [100,700,300,720] becomes [95,697,295,717].
                    if (fld[0] == 'D' || fld[0] == 'F')
                    {
                        arr.ArrayList[1] = new PdfNumber(arr.GetAsNumber(1).FloatValue - _settings.FTop);
                        arr.ArrayList[0] = new PdfNumber(arr.GetAsNumber(0).FloatValue - _settings.FLeft);
                        arr.ArrayList[3] = new PdfNumber(arr.GetAsNumber(3).FloatValue - _settings.FTop);
                        arr.ArrayList[2] = new PdfNumber(arr.GetAsNumber(2).FloatValue - _settings.FLeft);
                    }
                    else
                        {
                        arr.ArrayList[1] = new PdfNumber(arr.GetAsNumber(1).FloatValue - _settings.BTop);
                        arr.ArrayList[0] = new PdfNumber(arr.GetAsNumber(0).FloatValue - _settings.BLeft);
                        arr.ArrayList[3] = new PdfNumber(arr.GetAsNumber(3).FloatValue - _settings.BTop);
                        arr.ArrayList[2] = new PdfNumber(arr.GetAsNumber(2).FloatValue - _settings.BLeft);
                    }
                    
                    
                }
               
                
            }


                // Tab 0 fills only D fields; tabs 1 and 2 fill F and B fields. Other tab values
                // fill nothing but still flatten.
                if (indtab == 0)
                {
                    pdfFormFields.SetField("D0", _settings.Caption);
                    pdfFormFields.SetField("D1", _dip.D1 );
                    pdfFormFields.SetField("D2", _dip.D2);
                    pdfFormFields.SetField("D3", _dip.D3.ToShortDateString());
                    // D4 shows F1 and D4 on two lines.
                    string sF1 = _dip.F1 + "\n" + _dip.D4;
                    pdfFormFields.SetField("D4", sF1);
                    pdfFormFields.SetField("D5", _dip.D5);
                    pdfFormFields.SetField("D6", _dip.D6);
                }

                if (indtab == 1 || indtab==2)
                {
                    pdfFormFields.SetField("F0", _dip.F0);
                    pdfFormFields.SetField("F1", _dip.F1);
                    pdfFormFields.SetField("F2", _dip.F2);
                    pdfFormFields.SetField("F3", _dip.F3.ToShortDateString());
                    pdfFormFields.SetField("F4", _dip.F4.ToShortDateString());
                    pdfFormFields.SetField("F5", _dip.F5);
                    pdfFormFields.SetField("F6", _dip.F6);
                    pdfFormFields.SetField("F7", _dip.F7);
                    pdfFormFields.SetField("F8", _dip.F8);
                    int ngr = _dip.Grades.Count;
                    int nch = 0;
                    // The total counts every grade's hours, including grades without a name that
                    // InsertTextToPdf does not print.
                    foreach (var grd in _dip.Grades)
                    {
                        nch += grd.NbHours;

                    }
                    // B1 joins the IntegerExtend.Decline result, the hour total, and a second
                    // Decline result chosen from three word forms for that total.
                    string s1 = IntegerExtend.Decline(nch, "", "", "") + " " + nch.ToString();
                    s1 = s1 + " " + IntegerExtend.Decline(nch, "час", "часа", "часов");

                    pdfFormFields.SetField("B1", s1);
                    pdfFormFields.SetField("B2", _dip.D5);

                    pdfFormFields.SetField("B3", _dip.D6);
                }

          
            // Flattening turns the filled fields into plain page content, so the merge and the
            // text overlay see fixed text.
            stamper.FormFlattening = true;
            stamper.Close();
        }


       

        /// <summary>
        /// Builds a preview. The filled template goes to TemplateX$.pdf, its pages are laid over
        /// the blank form into CheckX$.pdf, and for tabs other than 0 the grade table is drawn into
        /// CheckFB$$.pdf. The final file is then opened.
        /// </summary>
        public void Check(int indtab)
        {
            string ct = Directory.GetCurrentDirectory();
            string inp1FileName; 
            string inp2FileName;
            string infile;
            string outfile = null;

            if (indtab == 0)
            {
                inp1FileName = ct + "\\Templates\\BlankD.pdf";
                inp2FileName = ct + "\\Templates\\TemplateD.pdf";
                infile = ct + "\\Templates\\TemplateD$.pdf";
                outfile = ct + "\\Templates\\CheckD$.pdf";
            }
            else
            {
                inp1FileName = ct + "\\Templates\\BlankFB.pdf";
                inp2FileName = ct + "\\Templates\\TemplateFB.pdf";
                infile = ct + "\\Templates\\TemplateFB$.pdf";
                outfile = ct + "\\Templates\\CheckFB$.pdf";
                // From here on ct holds the CheckFB$$ path, not the directory; the lock check and
                // InsertTextToPdf below rely on that.
                ct = ct + "\\Templates\\CheckFB$$.pdf";
                
            }

            // The lock checks run only once a previous CheckX$.pdf exists. They stop the run with
            // a message when a viewer still holds the output or the template.
            if (File.Exists(outfile))
            {
                FileInfo file = new FileInfo(outfile);
                if (IsFileLocked(file))
                {
                    MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
                    return;
                };
                if (indtab != 0)
                {
                    file = new FileInfo(ct);
                    if (IsFileLocked(file) == true)
                    {
                        MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
                        return;
                    };
                };
                file = new FileInfo(inp2FileName);
                if (IsFileLocked(file) == true)
                {
                    MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
                    return;
                }
            }


            PdfReader reader = new PdfReader(inp2FileName);
            FileStream output = new FileStream(infile, FileMode.Create);
            PdfStamper docStamper = new PdfStamper(reader, output);

            FillFields(docStamper, indtab);
            // FillFields has already closed the stamper, which leaves its output stream open, so
            // the stream and the reader are closed here.
            output.Close();
            reader.Close();

            // Tab 0 merges only page 1; other tabs merge two pages, giving InsertTextToPdf the
            // page 2 it draws on.
            if (indtab == 0)
                MergeTwoPdfsToSingle(inp1FileName, infile, outfile, false);
            else
            {
                MergeTwoPdfsToSingle(inp1FileName, infile, outfile, true);
                InsertTextToPdf(outfile, ct);
                outfile = ct;
            };
           
            // The finished PDF's path is given to Process.Start as the file to open.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();


            processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            processInfo.FileName = outfile;
            proc.StartInfo = processInfo;

            proc.Start();

        }


        /// <summary>
        /// Draws page 1 of inputFile1 and then page 1 of inputFile2 on top of it at the origin, so
        /// the second file's content overlays the first. With twop true, pages 2 of both are added
        /// the same way on a new page. Both inputs must have those pages.
        /// </summary>
        public static void MergeTwoPdfsToSingle(String inputFile1, String inputFile2, String outputFile, bool twop)
        {
            PdfReader reader1 = new PdfReader(inputFile1);
            PdfReader reader2 = new PdfReader(inputFile2);
            Document document = new iTextSharp.text.Document();
            FileStream output = null;

            try
            {

                output = new System.IO.FileStream(outputFile, FileMode.Create);
                PdfWriter writer = PdfWriter.GetInstance(document, output);
                document.Open();

                PdfContentByte cb = writer.DirectContent;

                // The output page size comes from inputFile1's first page.
                document.SetPageSize(reader1.GetPageSize(1));
                document.NewPage();


                PdfImportedPage page1;
                PdfImportedPage page2;



                page1 = writer.GetImportedPage(reader1, 1);
                PdfImportedPage overPage1 = writer.GetImportedPage(reader2, 1);
                cb.AddTemplate(page1, 0, 0);
                cb.AddTemplate(overPage1, 0, 0);

                if (twop)
                {
                    page2 = writer.GetImportedPage(reader1, 2);
                    PdfImportedPage overPage2 = writer.GetImportedPage(reader2, 2);
                    document.NewPage();
                    cb.AddTemplate(page2, 0, 0);
                    cb.AddTemplate(overPage2, 0, 0);
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The document is closed before the stream so the writer can finish writing to it;
                // the readers are closed last.
                document.Close();
                output?.Close();
                reader1.Close();
                reader2.Close();
            }
        }



        /// <summary>
        /// Like Check but without the blank background: it fills the template into PrintX$.pdf,
        /// draws the grade table into InsertFB$.pdf for tabs other than 0, and opens the final
        /// file.
        /// </summary>
        public void Print(int indtab)
        {
            string ct = Directory.GetCurrentDirectory();
            string inFileName;
            string outfile;
            string outfile1=null;

          
            if (indtab == 0)
            {
                inFileName =  ct + "\\Templates\\TemplateD.pdf";
                outfile = ct + "\\Templates\\PrintD$.pdf";
            }
            else
            {
                inFileName = ct + "\\Templates\\TemplateFB.pdf";
                outfile = ct + "\\Templates\\PrintFB$.pdf";
                outfile1 = ct + "\\Templates\\InsertFB$.pdf";
            }

           

            // Only the final file, InsertFB$ or PrintD$, is checked for a lock before it is
            // overwritten.
            if (File.Exists(outfile1 ?? outfile))
            {
                FileInfo file = new FileInfo(outfile1 ?? outfile);
                if (IsFileLocked(file))
                {
                    MessageBox.Show("Завершите программу(печати) просмотра документа!!!");
                    return;
                };
            }

            PdfReader reader = new PdfReader(inFileName);
            System.IO.FileStream output = new System.IO.FileStream(outfile, System.IO.FileMode.Create);
            PdfStamper docStamper = new PdfStamper(reader, output);

            FillFields(docStamper, indtab);
            output.Close();
            reader.Close();

            
            if (indtab != 0)
            {

                InsertTextToPdf(outfile, outfile1);
                outfile = outfile1;
            }


            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();


            processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            processInfo.FileName = outfile;
            proc.StartInfo = processInfo;

            proc.Start();

        }
    }



}
