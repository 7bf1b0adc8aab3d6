/*
 * Stores each project as an XML file with the .est extension in a folder the caller chooses. Read
 * loads every .est file at the top of a folder, skips files that deserialize to null, and records
 * each file's path on its project. Write later saves back to that recorded path after stamping
 * today's date. Create gets a new file name from MakeFileName, which strips invalid characters,
 * avoids reserved device names, truncates the name, and adds a counter to avoid clashing with
 * existing files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValriNex.Common.Utils;
using ValriNex.Models;
using System.Globalization;
using System.Linq;

namespace ValriNex.Manager
{
    public class ProjectManager
    {
        #region Field

        private const int FileNameLength = 40;

        /// <summary>
        /// Reserved device names, compared in lower case; a project named exactly one of these gets
        /// an underscore prefix.
        /// </summary>
        private readonly string[] InvalidFileName = new[]
        {
            "con", "prn", "aux", "nul",
            "com0", "com1", "com2", "com3", "com4",
            "com5", "com6", "com7", "com8", "com9",
            "lpt0", "lpt1", "lpt2", "lpt3", "lpt4",
            "lpt5", "lpt6", "lpt7", "lpt8", "lpt9",
        };

        private readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();
        private const string Extension = ".est";
        private const string SearchPattern = "*.est";

        #endregion Field

        #region Public Method

        public List<Project> Read(string folderPath)
        {
            var serializer = new GenericXmlSerializer<Project>();

            // Only the folder's top level is searched; subfolders are ignored.
            var projectFilePath = Directory.GetFiles(folderPath, SearchPattern, SearchOption.TopDirectoryOnly);
            var list = new List<Project>();

            foreach (var path in projectFilePath)
            {
                var entity = serializer.ReadObject(path);
                if (entity != null)
                {
                    // Write saves to FilePath, which this step fills in for each project it loads.
                    entity.FilePath = path;
                    list.Add(entity);
                }
            }

            return list;
        }

        public Project ReadProject(string path)
        {
            var serializer = new GenericXmlSerializer<Project>();

            return serializer.ReadObject(path);
        }

        public string Create(Project project, string folderPath)
        {
            //ファイル名を決定
            var files = Directory.GetFiles(folderPath, SearchPattern, SearchOption.TopDirectoryOnly);
            var fileName = MakeFileName(project.ProjectName, files);
            var filePath = Path.Combine(folderPath, fileName);

            var serializer = new GenericXmlSerializer<Project>();
            serializer.WriteObject(filePath, project);

            return filePath; //作成したファイルのパスを返す
        }

        public void Write(Project project)
        {
            var fileName = project.ProjectName + Extension;

            //編集日時を変更
            project.EditDate = DateTime.Today;

            var serializer = new GenericXmlSerializer<Project>();
            // The target comes from the project's stored path, not its name, so renaming a project
            // does not rename its file.
            serializer.WriteObject(project.FilePath, project);
        }

        public string MakeFileName(string projectName, string[] files)
        {
            //無効な文字を削除
            foreach (var c in InvalidFileNameChars)
            {
                // Stripping can leave an empty name, which yields .est, or _1.est and later
                // counter names if .est already exists.
                projectName = projectName.Replace(c.ToString(), "");
            }

            //ファイル名に使えないワードかどうか調べる
            if (InvalidFileName.Contains(projectName.ToLower(CultureInfo.InvariantCulture)))
            {
                //入力されたプロジェクト名が使用できないものだったら先頭に"_"を付与
                projectName = "_" + projectName;
            }

            //ファイル名が規定の長さを超えていたら制限する
            if (projectName.Length > FileNameLength)
            {
                // Keeps the first 40 characters; an underscore prefix counts toward the limit,
                // while a counter suffix added later can push the name past it.
                projectName = projectName.Remove(FileNameLength);
            }

            //すでに同じファイル名があるか確認
            var fileNames = files.Select(x => Path.GetFileNameWithoutExtension(x).ToLower(CultureInfo.InvariantCulture));
            var rawName = projectName.ToLower(CultureInfo.InvariantCulture);
            // Names are compared without extension and case-insensitively, so MyPlan clashes with
            // myplan.est.
            if (!fileNames.Contains(rawName))
            {
                return projectName + Extension; //ない場合はそのファイル名を返す
            }

            //同じファイル名が無くなるまでカウント
            var count = 1;
            // fileNames is a deferred query that is re-run on each Contains; with plan.est and
            // plan_1.est present, count reaches 2 and the result is plan_2.est.
            while (fileNames.Contains(string.Format("{0}_{1}", rawName, count)))
            {
                count++;
            }

            return string.Format(
                "{0}_{1}{2}",
                projectName,
                count,
                Extension);
        }
        #endregion Public Method
    }
}
