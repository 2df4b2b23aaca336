namespace _galviVio.Manager
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Presentation;
    using A = DocumentFormat.OpenXml.Drawing;

    public class CreatePPT
    {
        public string PPt_Template;

        public void ShowPresentation(string[] files, string file)
        {
            using (PresentationDocument document = PresentationDocument.CreateFromTemplate(this.PPt_Template))
            {
                PresentationPart presentationPart = document.PresentationPart;
                Presentation presentation = presentationPart.Presentation;
                SlideLayoutPart layoutPart = presentationPart.SlideMasterParts.First().SlideLayoutParts.First();
                SlideIdList slideIdList = presentation.SlideIdList ?? (presentation.SlideIdList = new SlideIdList());
                long slideWidth = presentation.SlideSize.Cx.Value;
                long slideHeight = presentation.SlideSize.Cy.Value;
                uint slideId = 256;
                foreach (string photo in files)
                {
                    if (photo == null)
                    {
                        continue;
                    }
                    SlidePart slidePart = presentationPart.AddNewPart<SlidePart>();
                    slidePart.AddPart(layoutPart);
                    ImagePart imagePart = slidePart.AddImagePart(ImagePartType.Jpeg);
                    using (FileStream stream = File.OpenRead(photo))
                    {
                        imagePart.FeedData(stream);
                    }
                    long width, height;
                    using (Image image = Image.FromFile(photo))
                    {
                        double scale = Math.Min((double)slideWidth / image.Width, (double)slideHeight / image.Height);
                        width = (long)(image.Width * scale);
                        height = (long)(image.Height * scale);
                    }
                    slidePart.Slide = new Slide(new CommonSlideData(new ShapeTree(
                        new NonVisualGroupShapeProperties(
                            new NonVisualDrawingProperties { Id = 1, Name = "" },
                            new NonVisualGroupShapeDrawingProperties(),
                            new ApplicationNonVisualDrawingProperties()),
                        new GroupShapeProperties(new A.TransformGroup()),
                        new Picture(
                            new NonVisualPictureProperties(
                                new NonVisualDrawingProperties { Id = 2, Name = Path.GetFileName(photo) },
                                new NonVisualPictureDrawingProperties(new A.PictureLocks { NoChangeAspect = true }),
                                new ApplicationNonVisualDrawingProperties()),
                            new BlipFill(new A.Blip { Embed = slidePart.GetIdOfPart(imagePart) }, new A.Stretch(new A.FillRectangle())),
                            new ShapeProperties(
                                new A.Transform2D(
                                    new A.Offset { X = (slideWidth - width) / 2, Y = (slideHeight - height) / 2 },
                                    new A.Extents { Cx = width, Cy = height }),
                                new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))));
                    slideIdList.Append(new SlideId { Id = slideId++, RelationshipId = presentationPart.GetIdOfPart(slidePart) });
                }
                document.Clone(file).Dispose();
            }
        }
    }
}
