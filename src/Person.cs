using System;
using UnityEngine;

[Serializable]
public class Person : BasePerson
{
    public void EducationUpToSpeed(Person person)
    {
        // A person without the grades for their age's stage falls into the else, which runs the
        // whole chain; for example, age 19 gets secondary grades and then college only if
        // GCSEAmount reaches 4.
        if (person.age < 16)
        {
            //skip
        }
        else if (person.age >= 16 && person.age < 18)
        {
            //secondary school
            person.secondarySchool = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
        }
        else if (person.age >= 18 && person.age < 21 && person.GCSEAmount >= 4)
        {
            //college
            person.college = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
        }
        else if (person.age >= 21 && person.ALevelAmount >= 2)
        {
            //University
            person.university = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetDegree(person);
        }
        else
        {
            person.secondarySchool = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);

            // GCSEAmount is read only after the GetGrades call above, so college depends on the
            // grades just produced.
            if (person.GCSEAmount >= 4)
            {
                person.college = true;
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
            }
            // Checked after the college GetGrades call, so A levels from that call can unlock
            // university.
            if (person.ALevelAmount >= 2)
            {
                person.university = true;
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetDegree(person);
            }
        }
    }
}
