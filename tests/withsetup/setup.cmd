cat note.txt
exit 3
