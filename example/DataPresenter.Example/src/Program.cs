using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace DataPresenter.Example
{
    /// <summary>
    /// A person, one record of the grid: each public property becomes a field.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public string City { get; set; }
        public int Age { get; set; }
    }

    /// <summary>
    /// Shows a XamDataPresenter (grid view) over a list of plain objects in a window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var people = new List<Person>
            {
                new Person { Name = "Anna", City = "Berlin", Age = 34 },
                new Person { Name = "Ben", City = "London", Age = 41 },
                new Person { Name = "Chloe", City = "Paris", Age = 28 },
            };

            var grid = new XamDataPresenter();
            grid.DataSource = people;

            var window = new Window { Title = "XamDataPresenter example", Width = 480, Height = 240, Content = grid };
            new Application().Run(window);
        }
    }
}
